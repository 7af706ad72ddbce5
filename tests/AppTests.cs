/*
 * Runs the app on the stub engine under xUnit. Each test first calls Boot or Play from Harness. It
 * then moves simulated time on with Host.Frame, Host.Run or Host.RunUntil. Finally it checks the
 * loaded scene, the player state, UI objects found by name, GUI labels and the calls sent to the
 * Android side. Gaze is driven with Look, given a button name or a point, and phone movement with
 * FeedGyro and Turn, so most asserts follow a dwell of about one second or a turn. FacadeManager
 * messages are caught by subscribing before the action that sends them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Games;
using Garvedex;
using U3DFrameWork;
using Stubs;
using Xunit;
using static Tests.Harness;

namespace Tests
{
    public class FilmRoutingTests
    {
        [Fact]
        public void InternetFilmLoadsItsCinemaAndTheBootObjectSurvives()
        {
            Play("movie_LR3D.mp4");

            // The AppInit object is still found after the cinema scene loads, so it outlives the
            // scene change. DriveInfo is expected to hold the same streaming-assets path as
            // Application, and Android as the platform.
            Assert.Equal("movie_LR3D.mp4", DataCacheManager.FilmPath);
            Assert.Equal(DriveInfo.SCENE_IMAX_3D, Host.LoadedScene);
            Assert.NotNull(Host.Find("AppInit"));
            Assert.Equal(Application.streamingAssetsPath, DriveInfo.streamingAssetsPath);
            Assert.Equal(RuntimePlatform.Android, DriveInfo.currentRuntimPlatfrom);
        }

        /// <summary>
        /// The data show how the type between the last underscore and the dot picks the scene. 2D
        /// and IMAX go to the 2D cinema, and so does a stream with no dot at all. LR3D goes to the
        /// 3D cinema and 3DCNM to the panorama. 2DCNM, FBS and BS are expected to load no scene
        /// (null).
        /// </summary>
        [Theory]
        [InlineData("a_b_2D.mp4", "Cinema_Imax_2D")]
        [InlineData("film_LR3D.mkv", "Cinema_Imax_3D")]
        [InlineData("film_3DCNM.mp4", "Cinema_Panorama")]
        [InlineData("film_IMAX.mp4", "Cinema_Imax_2D")]
        [InlineData("http://host/live_stream", "Cinema_Imax_2D")]
        [InlineData("film_2DCNM.mp4", null)]
        [InlineData("film_FBS.mp4", null)]
        [InlineData("film_BS.mp4", null)]
        public void TheFilmTypeBetweenTheLastUnderscoreAndTheDotPicksTheScene(string path, string scene)
        {
            AppInit app = Boot();
            app.PlayInternetMovie(path);
            Host.Run(0.2f);

            Assert.Equal(scene, Host.LoadedScene);
        }

        [Fact]
        public void LocalFilmAlwaysGoesThroughTheLoadingScene()
        {
            AppInit app = Boot();
            bool? rootUi = null;
            // The subscription comes before PlayLocalMovie so the message is not missed; if none
            // arrives rootUi stays null and Assert.True fails on it.
            FacadeManager.instance.subMessage(MessageType.SHOW_HIDE_ROOT_UI, args => rootUi = (bool)args);
            app.PlayLocalMovie("movie_LR3D.mp4");
            Host.Run(0.2f);

            Assert.Equal(DriveInfo.ROOT_LOADING, Host.LoadedScene);
            Assert.True(rootUi);
        }
    }

    public class PlaybackTests
    {
        [Fact]
        public void TheFilmPlaysToItsEndAndThePlayerAsksThePhoneToQuit()
        {
            AppInit app = Boot();
            // Host.Frame runs a single frame, so the loading text can be seen before the film
            // starts.
            Host.FilmLengths["movie_2D.mp4"] = 3000;
            bool playing = false;
            FacadeManager.instance.subMessage(MessageType.FILM_PLAYING, args => playing = (bool)args);
            app.PlayInternetMovie("movie_2D.mp4");
            Host.Frame();

            Assert.Equal("file:///sdcard/movie_2D.mp4", Player.m_strFileName);
            Assert.True(Host.Find("LoadingText").activeSelf);
            Host.Run(0.5f);
            Assert.False(Host.Find("LoadingText").activeSelf);
            Assert.True(playing);
            // After 0.5 s of a 3000 ms film the bar is at most 0.5/3 ≈ 0.167; the lower bound of
            // 0.1 allows for time spent loading.
            Assert.InRange(Host.Find("FilmBar").GetComponent<Slider>().value, 0.1f, 0.5f / 3f);

            // Gives the film up to 4 s to reach its end. At the end, QuitPlayer must be the only
            // Android call and the media control must be cleared.
            Host.RunUntil(() => Host.AndroidCalls.Count > 0, 4f);
            Assert.Equal(new[] { "QuitPlayer" }, Host.AndroidCalls);
            Assert.Null(MyMediaVideoControl.getInstance.mediaControl);
        }

        [Fact]
        public void APathWithDoubleSlashIsOpenedAsGiven()
        {
            Play("http://films/movie_2D.mp4");

            Assert.Equal("http://films/movie_2D.mp4", Player.m_strFileName);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Player.GetCurrentState());
        }

        [Fact]
        public void SeekingForwardBackAndToTheStart()
        {
            Play("movie_2D.mp4");
            MyMediaVideoControl video = MyMediaVideoControl.getInstance;
            // The trace starts at `at`. A rewind leaves it at `at`, two forwards take it to at +
            // 40000, one rewind brings it back to at + 20000, and SeekTo returns it to 0.
            int at = Player.GetSeekPosition();

            video.FilmRewind();
            Assert.Equal(at, Player.GetSeekPosition());
            video.FilmForward();
            video.FilmForward();
            Assert.Equal(at + 40000, Player.GetSeekPosition());
            video.FilmRewind();
            Assert.Equal(at + 20000, Player.GetSeekPosition());
            video.SeekTo();
            Assert.Equal(0, Player.GetSeekPosition());
        }

        [Fact]
        public void PauseStopsTheBarAndPlayResumes()
        {
            Play("movie_2D.mp4");
            MyMediaVideoControl video = MyMediaVideoControl.getInstance;
            video.PauseFilm();
            float bar = Host.Find("FilmBar").GetComponent<Slider>().value;
            Host.Run(1f);
            // The bar is refreshed by hand so the comparison shows that the pause held it still,
            // not that nothing updated it.
            video.SETFilmBarValue();

            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, Player.GetCurrentState());
            Assert.Equal(bar, Host.Find("FilmBar").GetComponent<Slider>().value);
            video.PlayFilm();
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Player.GetCurrentState());
            video.StopFilm();
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED, Player.GetCurrentState());
        }

        [Fact]
        public void QuitplayerAsksThePhoneAtOnce()
        {
            Play("movie_2D.mp4");
            MyMediaVideoControl.getInstance.Quitplayer();

            Assert.Equal(new[] { "QuitPlayer" }, Host.AndroidCalls);
            // Quitplayer only sends the request; the player object is still there.
            Assert.NotNull(Player);
        }
    }

    public class StereoTests
    {
        [Fact]
        public void BothEyesShowThePlayingFilm()
        {
            Play("movie_LR3D.mp4");
            Movie_LR stereo = Host.Find("Player").GetComponent<Movie_LR>();

            Assert.NotNull(Player.GetVideoTexture());
            // Both eye materials must use the very texture the player produces, not a copy.
            Assert.Same(Player.GetVideoTexture(), stereo.Movie_L.mainTexture);
            Assert.Same(Player.GetVideoTexture(), stereo.Movie_R.mainTexture);
        }
    }

    public class GazeTests
    {
        [Fact]
        public void ADwellOfOneSecondPressesTheButtonAndHoldingRepeatsIt()
        {
            Play("movie_2D.mp4");
            Look("Button_soundmax");
            // At 0.85 s the dwell is not over: the volume is untouched at 1 and the progress image
            // is over 80% full. At 1.1 s the first press has landed (0.8), and by 2.1 s the held
            // gaze has pressed again (back to 1).
            Host.Run(0.85f);
            Assert.Equal(1f, Player.volume);
            Assert.True(Host.Find("ImageProgress").GetComponent<Image>().fillAmount > 0.8f);

            Host.Run(0.25f);
            Assert.Equal(0.8f, Player.volume, 4);
            Host.Run(1f);
            Assert.Equal(1f, Player.volume, 4);
        }

        [Fact]
        public void VolumeStaysWithinZeroAndOne()
        {
            Play("movie_2D.mp4");
            Look("Button_soundmax");
            // After 3.2 s on Button_soundmax the volume is at 1, so Button_soundmin starts from
            // the top.
            Host.Run(3.2f);
            Assert.Equal(1f, Player.volume);

            Look("Button_soundmin");
            List<float> volumes = new List<float>();
            // There are six rounds, each waiting up to 1.5 s for a change. Every recorded value
            // must stay within 0..1, and the last must be 0.
            for (int i = 0; i < 6; i++)
            {
                float before = Player.volume;
                Host.RunUntil(() => Player.volume != before, 1.5f);
                volumes.Add(Player.volume);
            }
            Assert.All(volumes, v => Assert.InRange(v, 0f, 1f));
            Assert.Equal(0f, Player.volume);
        }

        [Fact]
        public void LookingAwayResetsTheDwell()
        {
            Play("movie_2D.mp4");
            Look("Button_pause");
            Host.Run(0.7f);
            // Looking away after 0.7 s restarts the dwell. The second 0.7 s also ends short of one
            // second, so the button is never pressed and the film keeps playing.
            Look(new Vector3(0f, 3f, 10f));
            Look("Button_pause");
            Host.Run(0.7f);

            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Player.GetCurrentState());
        }

        [Fact]
        public void PlayButtonTogglesWithItsIcon()
        {
            Play("movie_2D.mp4");
            Image icon = Host.Find("PausePlayImage").GetComponent<Image>();
            Assert.Equal("pause", icon.sprite.name);

            Look("Button_play");
            // The first press near 1 s pauses the film and shows the play icon. One more second of
            // holding presses again, resuming the film and restoring the pause icon.
            Host.Run(1.1f);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, Player.GetCurrentState());
            Assert.Equal("play", icon.sprite.name);
            Host.Run(1f);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, Player.GetCurrentState());
            Assert.Equal("pause", icon.sprite.name);
        }

        [Fact]
        public void SeekStopAndQuitButtons()
        {
            Play("movie_2D.mp4");
            Look("Button_next");
            Host.Run(1.1f);
            // Button_next jumps about 20000 ahead; the window up to 23000 allows for playing time.
            // Button_back then lands between 0 and 5000.
            Assert.InRange(Player.GetSeekPosition(), 20000, 23000);
            Look("Button_back");
            Host.Run(1.1f);
            Assert.InRange(Player.GetSeekPosition(), 0, 5000);
            Look("Button_exit");
            Host.Run(1.1f);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED, Player.GetCurrentState());
            Assert.Equal("play", Host.Find("PausePlayImage").GetComponent<Image>().sprite.name);
            Look("Button_quit");
            Host.Run(1.1f);
            Assert.Equal(new[] { "QuitPlayer" }, Host.AndroidCalls);
        }

        [Fact]
        public void SettingsPanelOpensSetsTheEyeDistanceAndCloses()
        {
            Play("movie_2D.mp4");
            Look("Button_config");
            Host.Run(1.1f);
            Assert.True(Host.Find("Panel1").activeSelf);

            Look("Button_big");
            Host.Run(1.1f);
            // Eye distance is read as the x gap between the two cameras: 0.022 after Button_big
            // and 0.020 after Button_small, to five places.
            Assert.Equal(0.022f, Host.Find("Camera_R").transform.localPosition.x - Host.Find("Camera_L").transform.localPosition.x, 5);
            Look("Button_small");
            Host.Run(1.1f);
            Assert.Equal(0.020f, Host.Find("Camera_R").transform.localPosition.x - Host.Find("Camera_L").transform.localPosition.x, 5);
            Look("Button_esc");
            Host.Run(1.1f);
            Assert.False(Host.Find("Panel1").activeSelf);
        }

        [Fact]
        public void PanelsHideAfterThreeSecondsOnTheScreenAndComeBackAfterThreeElsewhere()
        {
            Play("movie_2D.mp4");
            // Panel0 is still shown at 2 s and hidden at 3 s. After the gaze moves to a point
            // elsewhere, it stays hidden at 1.5 s and is back at 3 s.
            Host.Run(2f);
            Assert.True(Host.Find("Panel0").activeSelf);
            Host.Run(1f);
            Assert.False(Host.Find("Panel0").activeSelf);

            Look(new Vector3(10f, 0f, 0f));
            Host.Run(1.5f);
            Assert.False(Host.Find("Panel0").activeSelf);
            Host.Run(1.5f);
            Assert.True(Host.Find("Panel0").activeSelf);
        }

        [Fact]
        public void FocusCountsDownAndThenTurnsTheHallToTheView()
        {
            Play("movie_2D.mp4");
            Look("Button_focus");
            // The press at about 1 s hides Panel0 and shows "3". After three more seconds the
            // count reads "0" and is still visible. It is gone 1.5 s later, and SceneRoot then
            // matches the head rotation taken when the count began.
            Host.Run(1.05f);
            Text count = Host.Find("CountText").GetComponent<Text>();
            Assert.False(Host.Find("Panel0").activeSelf);
            Assert.Equal("3", count.text);
            Quaternion view = Head.rotation;

            Host.Run(3f);
            Assert.Equal("0", count.text);
            Assert.True(count.gameObject.activeSelf);
            Host.Run(1.5f);
            Assert.False(count.gameObject.activeSelf);
            Assert.True(Quaternion.Dot(view, Host.Find("SceneRoot").transform.rotation) > 0.9999f);
        }
    }

    public class HeadTrackingTests
    {
        /// <summary>
        /// The head's yaw in degrees, in the 0..360 range that eulerAngles gives.
        /// </summary>
        private static float Yaw { get { return Head.rotation.eulerAngles.y; } }

        [Fact]
        public void TheViewStartsForwardAndFollowsThePhone()
        {
            AppInit app = Boot();
            Host.FilmLengths["movie_2D.mp4"] = 60000;
            // The phone starts at a yaw of 70, yet the hall and the view both start at 0. Turning
            // the phone to 115 then gives a view yaw of 115 − 70 = 45.
            Host.FeedGyro(Quaternion.Euler(8f, 70f, 0f), Vector3.zero);
            app.PlayInternetMovie("movie_2D.mp4");
            Host.Run(1f);
            AssertAngle(0f, Host.Find("SceneRoot").transform.rotation.eulerAngles.y);
            AssertAngle(0f, Yaw);

            Turn(Quaternion.Euler(8f, 115f, 0f), 0.2f);
            Host.Run(1f);
            AssertAngle(45f, Yaw);
        }

        [Fact]
        public void AStillPhoneFreezesTheViewWhichResumesWithoutAJump()
        {
            Play("movie_2D.mp4");
            Host.Run(0.3f);
            // A rotation rate of 0.05 on each axis counts as still, so the 10° drift to yaw 10 is
            // dropped and the view stays at 0. The turn to 30 adds only 30 − 10 = 20. The
            // zero-rate jump to 35 also leaves 20. The turn to 55 adds 20 more, giving 40.
            Host.FeedGyro(Quaternion.Euler(0f, 10f, 0f), new Vector3(0.05f, 0.05f, 0.05f));
            Host.Run(0.5f);
            AssertAngle(0f, Yaw);

            Turn(Quaternion.Euler(0f, 30f, 0f), 0.2f);
            Host.Run(1f);
            AssertAngle(20f, Yaw);
            Host.FeedGyro(Input.gyro.attitude, Vector3.zero);
            Host.Run(0.5f);
            Host.FeedGyro(Quaternion.Euler(0f, 35f, 0f), Vector3.zero);
            Host.Run(0.5f);
            AssertAngle(20f, Yaw);

            Turn(Quaternion.Euler(0f, 55f, 0f), 0.2f);
            Host.Run(1f);
            AssertAngle(40f, Yaw);
        }

        [Fact]
        public void ResetTurnsTheHallToTheViewAndTheDebugPanelOffersIt()
        {
            Play("movie_2D.mp4");
            GyroDroidControlGarvedex gyro = Head.GetComponent<GyroDroidControlGarvedex>();
            Transform hall = Host.Find("SceneRoot").transform;
            Turn(Quaternion.Euler(0f, 50f, 0f), 0.2f);
            Host.Run(1f);
            // LOOK_AT_CAMERA turns the hall to the current view yaw of 50.
            FacadeManager.instance.sendMessage(MessageType.LOOK_AT_CAMERA);
            Host.Run(1f);
            AssertAngle(50f, hall.rotation.eulerAngles.y);

            gyro.isDebug = true;
            Turn(Quaternion.Euler(0f, 20f, 0f), 0.2f);
            Host.Run(1f);
            // With isDebug set, the gyro script draws a GUI label showing the rotation rate.
            Assert.Contains(Host.GuiLabels, label => label.Contains("Input.gyro.rotationRate.y:"));
            // The first debug button turns the hall to the new yaw of 20; the second leads back to
            // the loading scene.
            Host.Click("复位.");
            Host.Run(1f);
            AssertAngle(20f, hall.rotation.eulerAngles.y);

            Host.Click("返回主界面.");
            Host.Run(0.2f);
            Assert.Equal(DriveInfo.ROOT_LOADING, Host.LoadedScene);
        }
    }

    public class BootObjectTests
    {
        [Fact]
        public void TheLoadingIconSpinsWhileTheRootUiIsShownAndFreezesInTheCinema()
        {
            Play("movie_2D.mp4", local: true);
            Transform icon = Host.Find("LoadingIcon").transform;
            // While the root UI is shown after a local play, the icon's z angle changes. Once the
            // internet film has loaded its cinema, the angle holds still over 0.5 s.
            float before = icon.eulerAngles.z;
            Host.Run(0.1f);
            Assert.NotEqual(before, icon.eulerAngles.z);

            Host.Find("AppInit").GetComponent<AppInit>().PlayInternetMovie("movie_2D.mp4");
            Host.Run(0.2f);
            before = icon.eulerAngles.z;
            Host.Run(0.5f);
            Assert.Equal(before, icon.eulerAngles.z);
        }

        [Fact]
        public void TheLoadingSceneCreatesTheControlCanvasUnderItsParent()
        {
            Play("movie_2D.mp4", local: true);

            GameObject canvas = Host.Find("UI_PlayerControlCanvas");
            Assert.NotNull(canvas);
            // The canvas must be parented under UIControlGroup, not left at the root.
            Assert.Same(Host.Find("UIControlGroup").transform, canvas.transform.parent);
        }

        [Fact]
        public void TheDebugPanelCountsThePlaysAndPauseKeepsItsFlags()
        {
            AppInit app = Play("movie_2D.mp4");
            app.PlayLocalMovie("local_3DCNM.mp4");
            app.isDebug = true;
            Host.Frame();

            // One internet play and one local play give one count each. The 2D internet film
            // counts once as IMAX 2D, and both paths appear in the labels.
            Assert.Contains("netcount1", Host.GuiLabels);
            Assert.Contains("localcount1", Host.GuiLabels);
            Assert.Contains("imax2dcount1", Host.GuiLabels);
            Assert.Contains("localurllocal_3DCNM.mp4", Host.GuiLabels);
            Assert.Contains("neturlmovie_2D.mp4", Host.GuiLabels);

            Host.Pause(true);
            // Host.Pause sets the private isPause flag and clears it again, read through Field.
            // isFocus stays false throughout.
            Assert.True(Field<bool>(app, "isPause"));
            Host.Pause(false);
            Assert.False(Field<bool>(app, "isPause"));
            Assert.False(Field<bool>(app, "isFocus"));
        }

        [Fact]
        public void TheAndroidBridgeReachesTheCurrentActivity()
        {
            Boot();
            AndroidJavaInterNet bridge = AndroidJavaInterNet.instance();

            Assert.NotNull(bridge.androidJavaClass);
            // The bridge's Java object must be the activity that Host holds, and a call through it
            // is recorded in Host.AndroidCalls.
            Assert.Same(Host.Activity, bridge.androidJavaObject);
            bridge.androidJavaObject.CallStatic("QuitPlayer");
            Assert.Equal(new[] { "QuitPlayer" }, Host.AndroidCalls);
        }
    }
}
