using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Games;
using Example;
using Stubs;

// The engine stand-in is one process-wide player, so the tests take turns.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The app as the phone starts it, through the example's scenes.</summary>
    public static class Harness
    {
        public static AppInit Boot()
        {
            Host.Reset();
            Host.EchoLog = false;
            CinemaScenes.Register();
            AppInit app = CinemaScenes.BuildBoot();
            Host.Frame();
            return app;
        }

        /// <summary>Boots, sends the film as the Android side does and runs until it plays.</summary>
        public static AppInit Play(string path, float filmSeconds = 600f, bool local = false)
        {
            AppInit app = Boot();
            Host.FilmLengths[Path.GetFileName(path)] = (int)(filmSeconds * 1000f);
            if (local)
            {
                app.PlayLocalMovie(path);
            }
            else
            {
                app.PlayInternetMovie(path);
            }
            Host.RunUntil(() => Host.LoadedScene != null && Player.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, 2f);
            Host.Run(0.3f);
            return app;
        }

        public static MediaPlayerCtrl Player { get { return MyMediaVideoControl.getInstance.mediaControl; } }

        public static Transform Head { get { return Host.Find("CameraGroup").transform; } }

        /// <summary>The two angles in degrees are the same within a degree, 0 and 360 alike.</summary>
        public static void AssertAngle(float expected, float actual)
        {
            Xunit.Assert.InRange(Mathf.LerpAngle(expected, actual, 1f) - expected, -1f, 1f);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>What the gaze ray hits now, as Ray_Control casts it.</summary>
        public static string Gazed()
        {
            RaycastHit hit;
            Vector3 origin = Host.Find("Gaze").transform.position;
            Ray ray = new Ray(origin, Host.Find("RayEnd").transform.position - origin);
            return Physics.Raycast(ray, out hit) ? hit.collider.name : null;
        }

        /// <summary>
        /// The viewer turns the phone toward the point until the view gets there (or, given a
        /// name, until the gaze first meets that object), then holds it still.
        /// </summary>
        public static void Look(Vector3 target, Func<bool> arrived = null)
        {
            float yaw = (float)Math.Atan2(target.x, target.z) * Mathf.Rad2Deg;
            float pitch = -(float)Math.Atan2(target.y, Math.Sqrt(target.x * target.x + target.z * target.z)) * Mathf.Rad2Deg;
            Turn(Quaternion.Euler(pitch, yaw, 0f), 0.2f);
            Host.RunUntil(arrived ?? (() => Quaternion.Dot(Head.rotation, Input.gyro.attitude) > 0.99999f), 2f);
            Host.FeedGyro(Input.gyro.attitude, Vector3.zero);
        }

        public static void Look(string name) { Look(Host.Find(name).transform.position, () => Gazed() == name); }

        /// <summary>The phone turns to the attitude over the given time, its gyroscope reporting the motion.</summary>
        public static void Turn(Quaternion to, float seconds)
        {
            Quaternion from = Input.gyro.attitude;
            // The gyroscope reports the motion before the attitude has changed much.
            Host.FeedGyro(from, new Vector3(0.5f, 0.5f, 0f));
            Host.Run(0.05f);
            for (float t = 1f / 60f; t < seconds; t += 1f / 60f)
            {
                Host.FeedGyro(Quaternion.Lerp(from, to, t / seconds), new Vector3(0.5f, 0.5f, 0f));
                Host.Frame();
            }
            Host.FeedGyro(to, new Vector3(0.5f, 0.5f, 0f));
        }
    }
}
