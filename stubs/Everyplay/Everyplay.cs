// Stand-in for Everyplay: a recorder that records nothing but raises its events and leaves a blank thumbnail.
using System;
using System.IO;
using UnityEngine;

public class Everyplay : MonoBehaviour
{
	static Everyplay instance;

	public static Everyplay SharedInstance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("Everyplay");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Everyplay>();
			}
			return instance;
		}
	}

	public event Action RecordingStarted;
	public event Action RecordingStopped;
	public event Action<string> ThumbnailReadyAtFilePath;

	public void StartRecording ()
	{
		if (RecordingStarted != null)
			RecordingStarted();
	}

	public void StopRecording ()
	{
		string path = Path.Combine(Path.GetTempPath(), "everyplay-thumbnail.png");
		File.WriteAllBytes(path, new byte[0]);
		if (ThumbnailReadyAtFilePath != null)
			ThumbnailReadyAtFilePath(path);
		if (RecordingStopped != null)
			RecordingStopped();
	}

	public void PlayLastRecording ()
	{
		Debug.Log("Everyplay: playing the last recording.");
	}

	public void LoadThumbnailFromFilePath (string path, Action<Texture2D> ok, Action<string> error)
	{
		// This stub hands back a blank 1 by 1 texture whatever the file holds, where Everyplay
		// loads the thumbnail image from the file.
		if (File.Exists(path))
			ok(new Texture2D(1, 1));
		else
			error("no file at " + path);
	}
}
