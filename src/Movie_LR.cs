/*
 * Each frame while the shared player is playing, puts its current video texture on two materials,
 * one per eye. If the texture is null, both materials keep their old texture.
 */
using UnityEngine;
using Games;

public class Movie_LR : MonoBehaviour {

    public Material Movie_L;
    public Material Movie_R;
    private Texture2D movie;

	// Update is called once per frame
	void Update () {
        if (MyMediaVideoControl.getInstance.mediaControl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
        {
            SetMovie();
        }
    }
    public void SetMovie()
    {
        movie = MyMediaVideoControl.getInstance.mediaControl.GetVideoTexture();

        if (movie == null)
        {
            return;
        }
        Movie_L.mainTexture = movie;
        Movie_R.mainTexture = movie;
    }
}
