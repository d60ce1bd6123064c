/*
 * Stores a video's title, difficulty and level number set in the Inspector and exposes them
 * read-only. The private setters have empty bodies and store nothing.
 */
using UnityEngine;
using KGFUtils;
public class VideoInfo : MonoBehaviour {

    [SerializeField] private string videoTitle;
    [SerializeField] private string difficulty;
    [SerializeField] private int levelNumber;
    
    public string VideoTitle
    {
        get { return videoTitle; }
        private set { }
    }

    public string Difficulty
    {
        get { return difficulty; }
        private set { }
    }

    public int LevelNumber
    {
        get { return levelNumber; }
        private set { }
    }
}
