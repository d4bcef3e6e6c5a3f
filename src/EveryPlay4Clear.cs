/*
 * Connects this object to Everyplay's recording, upload and thumbnail events. Awake can build an
 * on-screen upload status label and keeps the object alive across scene loads. Start subscribes
 * the handlers, and OnDestroy removes the same ones. When Everyplay reports that a recording has
 * started, the object asks it to stop straight away. When recording stops, the clip is tagged with
 * level data, the text of the pre and post labels and the saved player score, and the sharing
 * dialog opens. Upload events rewrite the label text, and each loaded thumbnail is kept in a
 * field.
 */
using UnityEngine;
using System.Collections;

public class EveryPlay4Clear : MonoBehaviour {
	bool isRecording = false;
	bool isPaused = false;
	bool isRecordingFinished = false;
	GUIText uploadStatusLabel;
	Texture2D previousThumbnail;
	int doUpdate = 0;
	
	public bool showUploadStatus = true;
	
	public UILabel pre;
	public UILabel post;    
	
	void Awake() {
		if (showUploadStatus) {
			CreateUploadStatusLabel();
		}
		
		// DontDestroyOnLoad keeps this component and its child label through scene changes, so the
		// subscriptions made in Start stay in place until OnDestroy.
		DontDestroyOnLoad(gameObject);   
	}
	
	void Start() {
		// Awake runs before Start, so the label already exists here. The upload handlers are wired
		// only when it does, because they write to it without a null check.
		if (uploadStatusLabel != null) {
			Everyplay.UploadDidStart += UploadDidStart;
			Everyplay.UploadDidProgress += UploadDidProgress;
			Everyplay.UploadDidComplete += UploadDidComplete;
		}
		
		Everyplay.RecordingStarted += RecordingStarted;
		Everyplay.RecordingStopped += RecordingStopped;
		
		Everyplay.ThumbnailReadyAtFilePath += ThumbnailReadyAtFilePath;
	}
	
	void OnDestroy() {
		// Uses the same condition as Start, so only handlers that were added are removed.
		if (uploadStatusLabel != null) {
			Everyplay.UploadDidStart -= UploadDidStart;
			Everyplay.UploadDidProgress -= UploadDidProgress;
			Everyplay.UploadDidComplete -= UploadDidComplete;
		}
		
		Everyplay.RecordingStarted -= RecordingStarted;
		Everyplay.RecordingStopped -= RecordingStopped;
		
		Everyplay.ThumbnailReadyAtFilePath -= ThumbnailReadyAtFilePath;
		
	}
	
	
	public void RecordingStarted() {
		isRecording = true;
		isPaused = false;
		isRecordingFinished = false;
        // Stopping on the start event ends the clip at once, and RecordingStopped then does the
        // metadata and sharing.
        Everyplay.StopRecording();
    }
	
	void RecordingStopped() {
		isRecording = false;
		isRecordingFinished = true;
        Everyplay.SharedInstance.SetMetadata("level", "level1");    
        Everyplay.SharedInstance.SetMetadata("level_name", "level_name1");
        Everyplay.SharedInstance.SetMetadata("score", 4567);
        // pre and post must be assigned in the inspector, and their text is read at the moment
        // recording stops.
        Everyplay.SharedInstance.SetMetadata("pre", pre.text);   
        Everyplay.SharedInstance.SetMetadata("post", post.text);     
        // Sets "score" again from PlayerPrefs. Unity's GetInt returns 0 when the "Player Score"
        // key is absent.
        Everyplay.SharedInstance.SetMetadata("score", PlayerPrefs.GetInt("Player Score"));  
        Everyplay.ShowSharingModal();
	}
	
	void CreateUploadStatusLabel() {
		GameObject uploadStatus = new GameObject("UploadStatus", new System.Type[]{typeof(GUIText)});
		
		if (uploadStatus) {
			// Parenting to this transform carries the label through scene loads along with this
			// object.
			uploadStatus.transform.parent = transform;
			
			uploadStatusLabel = uploadStatus.GetComponent<GUIText>();
			if (uploadStatusLabel != null) {
				uploadStatusLabel.anchor = TextAnchor.LowerLeft;
				uploadStatusLabel.alignment = TextAlignment.Left;
				uploadStatusLabel.text = "Not uploading";
			}
		}
	}
	
	void UploadDidStart(int videoId) {
		uploadStatusLabel.text = "Upload " + videoId + " started.";
	}
	
	void UploadDidProgress(int videoId, float progress) {
		// Example: progress 0.456 becomes RoundToInt(45.6) = 46, which gives "Upload 7 is 46%
		// completed."
		uploadStatusLabel.text = "Upload " + videoId + " is " + Mathf.RoundToInt(progress * 100) + "% completed.";
	}
	
	void UploadDidComplete(int videoId) {
		uploadStatusLabel.text = "Upload " + videoId + " completed.";
		// After two seconds the label goes back to its idle text. A second completion inside that
		// window starts its own separate reset.
		StartCoroutine(ResetUploadStatusAfterDelay(2.0f));
	}
	
	IEnumerator ResetUploadStatusAfterDelay(float time) {
		yield return new WaitForSeconds(time);
		uploadStatusLabel.text = "Not uploading";
	}
	
	
	void ThumbnailReadyAtFilePath(string path) {
		Everyplay.LoadThumbnailFromFilePath(path, ThumbnailSuccess, ThumbnailError);
	}
	
	void ThumbnailSuccess(Texture2D texture) {
		if (texture != null) {
			// A null texture leaves the previous thumbnail in place.
			previousThumbnail = texture;
		}
	}
	
	void ThumbnailError(string error) {
		Debug.Log ("Thumbnail loading failed: " + error);
	}
    public void StartRecord()
    {
        Everyplay.StartRecording();   
    }
	
	
	/// <summary>
	/// Records for one second and waits one more second. It then sets the same metadata as
	/// RecordingStopped and opens the sharing dialog. Being a coroutine, it runs only through
	/// StartCoroutine.
	/// </summary>
	IEnumerator UploadData() {		
		Everyplay.StartRecording();			
		yield return new WaitForSeconds(1);
		Everyplay.StopRecording();		
		yield return new WaitForSeconds(1);

		Everyplay.SharedInstance.SetMetadata("level", "level1");
		Everyplay.SharedInstance.SetMetadata("level_name", "level_name1");
        Everyplay.SharedInstance.SetMetadata("pre", pre.text);		
        Everyplay.SharedInstance.SetMetadata("post", post.text);	
        Everyplay.SharedInstance.SetMetadata("score", PlayerPrefs.GetInt("Player Score"));	

        Everyplay.ShowSharingModal();
    }
}
