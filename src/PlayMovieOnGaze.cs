using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Plays the movie fileName through this object's VideoPlayer with playedVideoMat on its renderer;
/// Stop stops it and puts stoppedVideoMat back.
/// </summary>
public class PlayMovieOnGaze : MonoBehaviour {

    public string fileName;
    public Material stoppedVideoMat;
    public Material playedVideoMat;

	void Start () 
    {

    }

    #region My Custom Methods
    public void Play()
    {
        GetComponent<Renderer>().material = playedVideoMat;
        VideoPlayer player = GetComponent<VideoPlayer>();
        player.url = fileName;
        player.Play();
    }

    public void Stop()
    {
        GetComponent<VideoPlayer>().Stop();
        GetComponent<Renderer>().material = stoppedVideoMat;
    }
    #endregion
}
