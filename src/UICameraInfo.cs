/*
 * Keeps one UICameraInfo alive across scenes. Instance returns the cached object, else one found
 * in the scene, else one added to a new GameObject. GetMainGameViewSize reads the editor game view
 * size by reflection into UnityEditor.
 */
using UnityEngine;
using System;
using System.Reflection;

public class UICameraInfo : MonoBehaviour {
	private static volatile UICameraInfo instance;
	
	float widthRate;
	float heightRate;
	int curState;
	
	
	
	void OnApplicationQuit() {
        instance = null;
    }

	void Start()
	{
		DontDestroyOnLoad(this);
		curState = 0;
	}
	private void Awake()
	{
		// Calling Start here applies DontDestroyOnLoad and resets curState as soon as the object
		// exists.
		Start();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	public static UICameraInfo Instance
    {
        get
        {
            if (instance == null) {
                instance = FindObjectOfType(typeof(UICameraInfo)) as UICameraInfo;
                if (instance == null) {
                    GameObject go = new GameObject("UICameraInfo");
                    instance = go.AddComponent(typeof(UICameraInfo)) as UICameraInfo;
                }
            }
            return instance;
        }
    }
	
	public static Vector2 GetMainGameViewSize() 
	{
		Type T = Type.GetType("UnityEditor.GameView,UnityEditor");
		MethodInfo GetSizeOfMainGameView = T.GetMethod("GetSizeOfMainGameView",BindingFlags.NonPublic | BindingFlags.Static);
		object Res = GetSizeOfMainGameView.Invoke(null,null);
		return (Vector2)Res;
	}
	
	int GetCurState()
	{
		return curState;
	}
	void SetCurState( int state )
	{
		curState = state;
	}

}
