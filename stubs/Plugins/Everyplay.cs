// Stand-in for Everyplay (gameplay recording and sharing): recording, metadata, the sharing dialog and
// uploads raise their events; what the service would show is one line of the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class Everyplay
{
    public static event Action RecordingStarted;
    public static event Action RecordingStopped;
    public static event Action<int> UploadDidStart;
    public static event Action<int, float> UploadDidProgress;
    public static event Action<int> UploadDidComplete;
    public static event Action<string> ThumbnailReadyAtFilePath;

    public static readonly Everyplay SharedInstance = new Everyplay();
    public readonly Dictionary<string, object> metadata = new Dictionary<string, object>();
    static bool recording;
    static int clips;
    const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

    public void SetMetadata(string key, object value) { metadata[key] = value; }

    static string Metadata()
    {
        return string.Join(", ", SharedInstance.metadata.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));
    }

    public static void StartRecording()
    {
        if (recording) return;
        recording = true;
        RecordingStarted?.Invoke();
    }

    /// <summary>A stopped recording becomes a clip whose thumbnail is written beside the temp files.</summary>
    public static void StopRecording()
    {
        if (!recording) return;
        recording = false;
        clips++;
        RecordingStopped?.Invoke();
        string thumbnail = Path.Combine(Path.GetTempPath(), "everyplay-thumbnail-" + clips + ".png");
        File.WriteAllBytes(thumbnail, Convert.FromBase64String(BlankPng));
        ThumbnailReadyAtFilePath?.Invoke(thumbnail);
    }

    /// <summary>The dialog is shown in the log; sharing from it uploads the last clip.</summary>
    public static void ShowSharingModal()
    {
        Debug.Log("Everyplay.ShowSharingModal " + Metadata());
        UploadDidStart?.Invoke(clips);
        UploadDidProgress?.Invoke(clips, 0.5f);
        UploadDidProgress?.Invoke(clips, 1f);
        UploadDidComplete?.Invoke(clips);
    }

    public static void PlayLastRecording()
    {
        Debug.Log("Everyplay.PlayLastRecording " + Metadata());
    }

    public static void LoadThumbnailFromFilePath(string path, Action<Texture2D> success, Action<string> failure)
    {
        if (!File.Exists(path))
        {
            failure("No thumbnail at " + path);
            return;
        }
        Texture2D texture = new Texture2D(0, 0) { name = Path.GetFileNameWithoutExtension(path) };
        texture.LoadImage(File.ReadAllBytes(path));
        success(texture);
    }
}
