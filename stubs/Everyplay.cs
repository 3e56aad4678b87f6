// Stand-ins for Everyplay's screen recording: nothing records gameplay here, so there is no new
// recording unless a test sets one, and the sharing view is only told.
using UnityEngine;

public static class Everyplay
{
	public static void ShowSharingModal ()
	{
		Debug.Log ("Everyplay: sharing view opens");
	}
}

public class RecordingManager
{
	public static readonly RecordingManager Instance = new RecordingManager ();

	public bool hasNewRecording;

	public bool HasNewRecording ()
	{
		return hasNewRecording;
	}
}
