/*
 * Shows a replay option after game over. Start and OnDestroy subscribe and unsubscribe the
 * recorder's events; the thumbnail path is kept when it arrives and, once recording stops after
 * game over, the thumbnail loads into replayTexture.
 */
using UnityEngine; 

public class GameRecorder : MonoBehaviour {

    public GameLogic gameLogic;
    public GameObject replayObj;
    public UITexture replayTexture;
    
    private string thumbnailPath = string.Empty;

    // Use this for initialization
    void Start () {
        if (Everyplay.SharedInstance != null) {
            Everyplay.SharedInstance.RecordingStarted += RecordingStarted;
            Everyplay.SharedInstance.RecordingStopped += RecordingStopped;
            Everyplay.SharedInstance.ThumbnailReadyAtFilePath += ThumbnailReadyAtFilePath;
        }
    }
    
    void OnDestroy () {
        if (Everyplay.SharedInstance != null) {
            Everyplay.SharedInstance.RecordingStarted -= RecordingStarted;
            Everyplay.SharedInstance.RecordingStopped -= RecordingStopped;
            Everyplay.SharedInstance.ThumbnailReadyAtFilePath -= ThumbnailReadyAtFilePath;
        }
    }

    void ShowReplay()
    {
		Everyplay.SharedInstance.PlayLastRecording();
    }
    
    private void RecordingStarted()
	{
		Debug.Log("RecordingStarted");
	}

	private void RecordingStopped()
	{
		Debug.Log("RecordingStopped");
		
		// Destroyed components compare as null, so callbacks arriving after destruction return
		// here.
		if(!this) {
			return;
		}		
        
        if(gameLogic.isGameOver()){
            Debug.Log("Show Replay UI");
            // The thumbnail loads only if its path arrived before recording stopped; the replay
            // object is shown either way.
            if(thumbnailPath != string.Empty) {
				Everyplay.SharedInstance.LoadThumbnailFromFilePath(thumbnailPath, ThumbnailSuccess, ThumbnailError);
			}
            replayObj.active = true;
        }
	}

	private void ThumbnailReadyAtFilePath(string path)
	{
		Debug.Log("ThumbnailReadyAtFilePath");
		thumbnailPath = path;
	}

	private void ThumbnailSuccess(Texture2D texture)
	{
		if(!this) {
			return;
		}
		
		if(texture != null) {
			Debug.Log("Thumbnail loading successful");
			replayTexture.mainTexture = texture;
		}
	}

	private void ThumbnailError(string error)
	{
		Debug.Log("Thumbnail loading failed: " + error);
	}
}
