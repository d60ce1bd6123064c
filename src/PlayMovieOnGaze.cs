using UnityEngine;

/// <summary>
/// Holds a file name and two materials for stopped and playing video; Play and Stop have empty
/// bodies.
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
    }

    public void Stop()
    {
    }
    #endregion
}
