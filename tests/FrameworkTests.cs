/*
 * Exercises the framework's singletons and statics (message bus, countdowns, timer, resource
 * caches, JSON and data-table loading, level XML and a few small components) by driving the Host
 * engine through simulated frames and seconds. Many tests start with Host.Reset and turn off log
 * echo, then search Host.Log for lines the code under test writes. FacadeManager,
 * ResourcesCacheManager, DataManager and AllGameData are reached as shared instances that outlive
 * a single test. For that reason several tests first clear or remove the entries they use, so that
 * leftovers from an earlier test cannot decide the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DataDefine;
using Garvedex;
using Games;
using U3DFrameWork;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Target type for the JSON tests; its public field names are what the film JSON is expected to
    /// fill, including the cinemas list.
    /// </summary>
    public class FilmInfo
    {
        public string name;
        public int minutes;
        public List<string> cinemas;
    }

    public class MessageBusTests
    {
        [Fact]
        public void HandlersRunInOrderAndCanBeRemovedOneByOneOrByKey()
        {
            // The bus is a process-wide instance, so the key is unique to this test and is emptied
            // by key before the end.
            FacadeManager bus = FacadeManager.instance;
            List<string> calls = new List<string>();
            Action<object> first = args => calls.Add("first" + args);
            Action<object> second = args => calls.Add("second" + args);
            bus.subMessage("bus_test", first);
            bus.subMessage("bus_test", second);

            // Both handlers get 1 in subscription order, giving "first1" then "second1".
            bus.sendMessage("bus_test", 1);
            // Subscribing a handler already registered under the key is expected to throw rather
            // than add it twice.
            Assert.Throws<Exception>(() => bus.subMessage("bus_test", first));
            bus.removeMessage("bus_test", first);
            // Only second remains, so this adds just "second2".
            bus.sendMessage("bus_test", 2);
            bus.subMessage("bus_test", first);
            // A null handler with the flag set removes every handler under the key, so sending 3
            // records nothing.
            bus.removeMessage("bus_test", null, true);
            bus.sendMessage("bus_test", 3);
            // Sending to a key with no handlers is expected to be a silent no-op, since the test
            // would fail on any exception.
            bus.sendMessage("bus_unknown", 4);

            Assert.Equal(new[] { "first1", "second1", "second2" }, calls);
        }
    }

    public class CountdownTests
    {
        /// <summary>
        /// Countdowns are static, so each test clears them, re-enables ticking and adds a fresh
        /// TimeCountdown component for Host to update.
        /// </summary>
        private static void Start()
        {
            Host.Reset();
            Host.EchoLog = false;
            TimeCountdown.clearAll();
            TimeCountdown.setEnable(true);
            new GameObject("Clock").AddComponent<TimeCountdown>();
        }

        [Fact]
        public void ACountdownFiresWhenDueAndRepeatsOrIsDisposed()
        {
            Start();
            int repeating = 0, once = 0;
            TimeCountdown.addCountDownTime("repeat", 1f, () => repeating++);
            // The extra true marks this one to run once; "repeat" has no flag and keeps firing
            // every second.
            TimeCountdown.addCountDownTime("once", 0.5f, () => once++, true);

            // Trace: at 0.45 s the 0.5 s countdown has not come due; after 0.1 s more (0.55 s) it
            // fires once, and the following 2.6 s (3.15 s in all) leave it at 1 while the 1 s
            // countdown fires at 1, 2 and 3 s.
            Host.Run(0.45f);
            Assert.Equal(0, once);
            Host.Run(0.1f);
            Assert.Equal(1, once);
            Host.Run(2.6f);
            Assert.Equal(1, once);
            Assert.Equal(3, repeating);
        }

        [Fact]
        public void KeysArePrefixedAndKeptOnceAndCanBeRemovedOrAllCleared()
        {
            Start();
            int kept = 0, duplicate = 0, cleared = 0;
            TimeCountdown.addCountDownTime("key", 0.2f, () => kept++);
            // A second add under the same key is ignored, not replaced, so the 0.1 s callback
            // never runs and the 0.2 s one fires within the 0.3 s run.
            TimeCountdown.addCountDownTime("key", 0.1f, () => duplicate++);
            Host.Run(0.3f);
            // Removing the key stops the repeating 0.2 s callback, so the 0.5 s that follow leave
            // kept at 1.
            TimeCountdown.removeCountDownTime("key");
            Host.Run(0.5f);

            Assert.Equal(1, kept);
            Assert.Equal(0, duplicate);
            // The logged key carries a garvedex_ prefix, showing that stored names differ from the
            // ones passed in.
            Assert.Contains("Log: 已经存在相同名称函数回调-->garvedex_key", Host.Log);

            // useId is called once before clearAll; the asserts below then expect the ids
            // Garvedex_1 and Garvedex_2 in that order.
            TimeCountdown.useId();
            TimeCountdown.addCountDownTime("other", 0.2f, () => cleared++);
            // clearAll drops the pending "other" countdown before it is due, so cleared stays 0.
            TimeCountdown.clearAll();
            Host.Run(0.5f);
            Assert.Equal(0, cleared);
            Assert.Equal("Garvedex_1", TimeCountdown.useId());
            Assert.Equal("Garvedex_2", TimeCountdown.useId());
        }

        [Fact]
        public void DisabledCountdownsDoNotTickAndACallbackIsRequired()
        {
            Start();
            int fired = 0;
            TimeCountdown.addCountDownTime("paused", 0.2f, () => fired++);
            // While disabled, 0.5 s of updates leave the 0.2 s countdown unfired.
            TimeCountdown.setEnable(false);
            Host.Run(0.5f);
            Assert.Equal(0, fired);
            TimeCountdown.setEnable(true);
            // After re-enabling, a single frame is expected to be enough to fire it.
            Host.Frame();
            Assert.Equal(1, fired);

            // A null callback is rejected with an exception at add time.
            Assert.Throws<Exception>(() => TimeCountdown.addCountDownTime("none", 1f, null));
        }
    }

    public class TimerTests
    {
        [Fact]
        public void SecondAndFrameEventsFollowScaledTime()
        {
            Host.Reset();
            TimerManager timer = new GameObject("Timer").AddComponent<TimerManager>();
            int seconds = 0;
            float frames = 0f;
            // The handler sums the ids it receives; the totals 2 and then 3 fit one unit per
            // scaled second: 2.5 s at scale 1 reaches 2, and 2.5 s at scale 0.5 adds 1.25 for 3.75
            // scaled seconds.
            timer.OnSecondEvent += id => seconds += id;
            timer.OnFrameEvent += delta => frames += delta;

            Host.Run(2.5f);
            Assert.Equal(2, seconds);
            // The frame deltas added up should match Time.time to three decimals, so no frame's
            // delta is lost or counted twice.
            Assert.Equal(Time.time, frames, 3);

            // A scale of 0.5 falls in band 1, matching the table in the next test.
            Assert.Equal(1, TimerManager.ChangeTimeScale(0.5f));
            Host.Run(2.5f);
            Assert.Equal(3, seconds);
        }

        [Fact]
        public void ChangeTimeScaleReturnsItsBandAndScalesThePhysicsStep()
        {
            // Pairs by index: scales at or below 0 give band 0, 0.5 gives 1, 1 gives 2, and 2
            // gives 3; each call also sets Time.timeScale and makes fixedDeltaTime 0.02 times the
            // scale.
            float[] scales = { -1f, 0f, 0.5f, 1f, 2f };
            int[] bands = { 0, 0, 1, 2, 3 };
            for (int i = 0; i < scales.Length; i++)
            {
                Assert.Equal(bands[i], TimerManager.ChangeTimeScale(scales[i]));
                Assert.Equal(scales[i], Time.timeScale);
                Assert.Equal(0.02f * scales[i], Time.fixedDeltaTime);
            }
            // Resets afterwards so the last scale of 2 is not left in place for later tests.
            Host.Reset();
        }
    }

    public class ResourceCacheTests
    {
        /// <summary>
        /// instance() is read on every use, so after a purge the next access gets whatever instance
        /// it then returns.
        /// </summary>
        private static ResourcesCacheManager Cache { get { return ResourcesCacheManager.instance(); } }

        [Fact]
        public void GameObjectsAreLoadedOnceAndEachCreateGivesACopy()
        {
            Host.Reset();
            Host.EchoLog = false;
            GameObject seat = new GameObject("Seat");
            Host.RegisterPrefab("Cache/Seat", seat);
            // Removes any "Seat" entry that an earlier test left, so this load goes through the
            // registered prefab.
            Cache.RemoveGameObjectWithCache("Seat");

            // The created object is a copy named "Seat", not the registered prefab itself.
            GameObject copy = Cache.CreateWithGameObject("Cache/", "Seat");
            Assert.NotSame(seat, copy);
            Assert.Equal("Seat", copy.name);
            // Entries are keyed by name alone: once "Seat" is cached, a different folder still
            // returns the same original prefab.
            Assert.Same(seat, Cache.LoadOjbectWithCache("Other/", "Seat"));
            Assert.NotSame(copy, Cache.CreateWithGameObject("Cache/", "Seat"));
        }

        [Fact]
        public void AMissingGameObjectStaysMissingUntilItsEntryIsRemovedOrCleared()
        {
            Host.Reset();
            Host.EchoLog = false;
            Cache.ClearAllGameOjbectDicCache();
            // The first miss throws from CreateWithGameObject; the miss is then remembered under
            // "Late".
            Assert.Throws<UnityException>(() => Cache.CreateWithGameObject("Cache/", "Late"));
            Host.RegisterPrefab("Cache/Late", new GameObject("Late"));
            // Registering the prefab afterwards does not help, since the cached miss is returned
            // as null until the entry goes.
            Assert.Null(Cache.LoadOjbectWithCache("Cache/", "Late"));

            Cache.RemoveGameObjectWithCache("Late");
            Assert.NotNull(Cache.LoadOjbectWithCache("Cache/", "Late"));
            Cache.ClearAllGameOjbectDicCache();
            // Clearing the cache tries to destroy the cached assets, which the engine refuses and
            // logs as this error.
            Assert.Contains("Error: Destroying assets is not permitted to avoid data loss.", Host.Log);
            Assert.NotNull(Cache.CreateWithGameObject("Cache/", "Late"));
        }

        [Fact]
        public void TexturesSoundsAndTextAssetsComeFromResources()
        {
            Host.Reset();
            Host.EchoLog = false;
            Cache.ClearAllTextAssetDicCache();
            Texture icon = Cache.LoadTextureWithCache("Cache/", "icon");
            Assert.IsType<Texture2D>(icon);
            // Textures are also cached by name, so "Elsewhere/" returns the object loaded from
            // "Cache/".
            Assert.Same(icon, Cache.LoadTextureWithCache("Elsewhere/", "icon"));
            Assert.IsType<AudioClip>(Cache.LoadAudioWithCache("Cache/", "beep"));
            Assert.Equal("hello", Cache.LoadDatasWithCache("Cache/", "note").text);
            // A missing text asset gives null instead of throwing, unlike a missing GameObject.
            Assert.Null(Cache.LoadDatasWithCache("Cache/", "absent"));

            Cache.RemoveTextureWithCache("icon");
            Cache.RemoveAudioWithCache("beep");
            // After removal the lookup uses its folder again, and "Missing/" holds neither asset,
            // so both return null.
            Assert.Null(Cache.LoadTextureWithCache("Missing/", "icon"));
            Assert.Null(Cache.LoadAudioWithCache("Missing/", "beep"));
        }

        [Fact]
        public void APurgedCacheIsCollectedAndTheNextOneStillLoads()
        {
            Host.Reset();
            Host.EchoLog = false;
            // The load and purge happen in another method so that no local in this frame still
            // holds the old instance when the collector runs.
            WeakReference purged = LoadAndPurge();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(purged.IsAlive);

            Assert.IsType<Texture2D>(Cache.LoadTextureWithCache("Cache/", "icon"));
        }

        private static WeakReference LoadAndPurge()
        {
            Assert.NotNull(Cache.LoadTextureWithCache("Cache/", "icon"));
            WeakReference purged = new WeakReference(Cache);
            ResourcesCacheManager.PurgeResourcesCacheManager();
            return purged;
        }

        [Fact]
        public void FilesAreReadFromDiskAndAFailedReadIsNotCached()
        {
            // A fresh folder under the temp path, with a trailing slash because the cache joins
            // folder and file name directly.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            // A file that is not there throws FileNotFoundException and, as the later asserts
            // show, leaves no cache entry.
            Assert.Throws<FileNotFoundException>(() => Cache.LoadFilesWithCache(folder, "film.bin"));

            File.WriteAllText(folder + "film.bin", "影片");
            byte[] bytes = Cache.LoadFilesWithCache(folder, "film.bin");
            // The file is deleted right after loading, so the next load can only succeed from the
            // cache.
            File.Delete(folder + "film.bin");
            Assert.Equal("影片", FileUtil.getInstance().getStringFromByteArrayConvertUTF8(bytes));
            // The cached array itself is returned, not a fresh read.
            Assert.Same(bytes, Cache.LoadFilesWithCache(folder, "film.bin"));
            Assert.Equal(bytes, FileUtil.getInstance().getByteArrayFromStringConvertUTF8("影片"));

            Cache.RemoveFilesWithCache("film.bin");
            // With the entry removed and the file gone, the read falls through to disk and throws
            // again.
            Assert.Throws<FileNotFoundException>(() => Cache.LoadFilesWithCache(folder, "film.bin"));
            Cache.ClearAllFilesDicCache();
            // Directory.Delete without recursion needs an empty folder, which the earlier
            // File.Delete ensures.
            Directory.Delete(folder);
        }
    }

    public class JsonTests
    {
        [Fact]
        public void JsonBecomesAClassFromAPathOrFromTheRootSetBefore()
        {
            // The U3DFrameWork and FrameWork namespaces each have a JsonToClass; both are expected
            // to read the same Data/film file the same way.
            FilmInfo film = U3DFrameWork.JsonToClass<FilmInfo>.toClass("Data/", "film");
            Assert.Equal("movie_LR3D.mp4", film.name);
            Assert.Equal(95, film.minutes);
            Assert.Equal(new[] { "Cinema_Imax_3D", "Cinema_Panorama" }, film.cinemas);
            Assert.Equal(95, FrameWork.JsonToClass<FilmInfo>.toClass("Data/", "film").minutes);

            // The one-argument toClass reads relative to the DataManager root, so an empty root is
            // expected to throw.
            U3DFrameWork.DataManager.getInstance().rootPath = string.Empty;
            Assert.Throws<Exception>(() => U3DFrameWork.JsonToClass<FilmInfo>.toClass("film"));
            U3DFrameWork.DataManager.getInstance().rootPath = "Data/";
            Assert.Equal("movie_LR3D.mp4", U3DFrameWork.JsonToClass<FilmInfo>.toClass("film").name);
            // The FrameWork DataManager sets its root through initUrl instead of a rootPath field.
            FrameWork.DataManager.getInstance().initUrl("Data/");
            Assert.Equal("movie_LR3D.mp4", FrameWork.JsonToClass<FilmInfo>.toClass("film").name);
        }

        [Fact]
        public void DataTablesFillTheirListsByFieldName()
        {
            Host.EchoLog = false;
            U3DFrameWork.DataManager data = U3DFrameWork.DataManager.getInstance();
            // DataManager is a singleton whose lists persist, so they are emptied before counting
            // rows.
            data.clearSenceDataList();
            data.clearToolsDoorDataList();

            // The return values are empty, while the rows land in list_sencedata and
            // list_toolsdoordata, matched to fields by name.
            Assert.Empty(data.loadSenceData("Data/", "scenes"));
            Assert.Empty(data.loadToolsDoorData("Data/", "doors"));
            Assert.Equal(2, data.list_sencedata.Count);
            U3DFrameWork.DataDefine.SenceDataModle seat = data.list_sencedata[0];
            Assert.Equal("Seat", seat.prefabName);
            Assert.Equal(1.5f, seat.pos.x);
            Assert.Equal(-2f, seat.pos.z);
            Assert.Equal(90f, seat.angle.y);
            Assert.Equal(2, data.list_sencedata[1].id);
            Assert.Equal("key", data.list_toolsdoordata[0].searchDoorKeyText);
            Assert.Equal(1, data.list_toolsdoordata[0].isNeedKey);

            // A missing table returns null and adds no rows.
            Assert.Null(data.loadSenceData("Data/", "absent"));
            Assert.Null(data.loadToolsDoorData("Data/", "absent"));
            data.clearSenceDataList();
            data.clearToolsDoorDataList();
            Assert.Empty(data.list_sencedata);
            Assert.Empty(data.list_toolsdoordata);
        }
    }

    public class LevelConfigTests
    {
        /// <summary>
        /// An absolute path under the test output folder; the level XML is read from this file,
        /// while "Level/" is passed separately as the folder.
        /// </summary>
        private static readonly string Xml = Path.Combine(AppContext.BaseDirectory, "Resources", "Level", "level.xml");

        [Fact]
        public void TheLevelXmlLeadsToTheRoomAndItsTables()
        {
            Host.EchoLog = false;
            AllGameData game = AllGameData.getInstance();
            // Level 1 is present in the XML, so the call returns true and fills the U3DConfigInfo
            // singleton.
            Assert.True(game.LoadU3DConfigXML("Level/", Xml, 1));
            U3DConfigInfo config = U3DConfigInfo.getInstance();
            Assert.Equal("first", config.levelInfo.description);
            Assert.Equal(10, config.levelInfo.enter_room_id);
            Assert.Equal("sounds", config.soundifo.soundtablefile);

            RoomXmlInfo room = game.getRoomXmlWithID(10);
            // The camera limit rectangle comes out as xMin 0, xMax 10, yMin 2, yMax 8.
            Assert.Equal(new[] { 0f, 10f, 2f, 8f }, new[] { room.rect_limite_camera.xMin, room.rect_limite_camera.xMax, room.rect_limite_camera.yMin, room.rect_limite_camera.yMax });
            Assert.Equal(new[] { 10, 20, 30 }, room.rotationXYZ);
            Assert.Null(game.getRoomXmlWithID(99));

            // Room 10 is the enter_room_id read above; its tables fill the scene, door, role and
            // skill lists used below.
            game.LoadGameDataFromDataTable(10);
            Assert.Equal(2, game.getSenceDataList().Count);
            Assert.Equal(180f, game.getSenceData(0).rotation.y);
            // Scene rows carry script references that are resolved into door or role records;
            // "door$6" resolves to nothing and gives null.
            ToolsDoorDataModle door = game.getToolsDoorDataModleFromSenceDataScript(game.getSenceData(0).script);
            Assert.Equal("second", door.res_name);
            Assert.Equal(2f, door.role_position.z);
            RolePropertyConfigData role = game.getRolePropertyConfigDataFromSenceDataScript(game.getSenceData(1).script);
            Assert.Equal(new List<int> { 1, 3 }, role.skill_list);
            Assert.Equal(2.5f, role.speed);
            // Skill 2 is in role's skill list, so lookup by skill returns that same role; skill 3
            // matches no role.
            Assert.Same(role, game.getRolePropertyConfigDataFromActionSkillList(2));
            Assert.Null(game.getRolePropertyConfigDataFromActionSkillList(3));
            Assert.Equal(new List<int> { 2, 4 }, game.getSkillConfigDataFromRoleRolePropertySkillList(1).shape_param);
            Assert.Equal("walk", FrameWork.DataManager.getInstance().list_actionconfigdata[0].actionclip);
            Assert.Null(game.getToolsDoorDataModleFromSenceDataScript("door$6"));

            // ClearAllGameData empties every list, so even skill 1 from the previous lookups is
            // gone.
            game.ClearAllGameData();
            Assert.Empty(game.getSenceDataList());
            Assert.Empty(game.getToolsDoorDataList());
            Assert.Null(game.getSkillConfigDataWithID(1));
        }

        [Fact]
        public void AnUnknownLevelLeavesNothingToLoad()
        {
            Host.EchoLog = false;
            AllGameData game = AllGameData.getInstance();
            // Level 7 is not in the XML: the call returns false and levelInfo stays null.
            Assert.False(game.LoadU3DConfigXML("Level/", Xml, 7));
            Assert.Null(U3DConfigInfo.getInstance().levelInfo);

            // With no level info, loading room 10 logs this error instead of throwing.
            game.LoadGameDataFromDataTable(10);
            Assert.Contains("Error: AllGameData:: LoadGameDataFromDataTable is error:(data null)!!!", Host.Log);
            Assert.False(game.LoadU3DConfigXML("Level/", Xml, -1));
        }
    }

    public class SmallPieceTests
    {
        [Fact]
        public void RectAreaHoldsItsPannedEdges()
        {
            RectArea area = new RectArea();
            // Trace with the asserted points: x is 10 ± 4/2 moved by 1, giving 9 to 13; z is 20 ±
            // 6/2 moved by −1, giving 16 to 22; the y coordinate is not checked.
            area.setInit(new Vector3(10f, 5f, 20f), 4f, 6f, 1f, -1f);

            Assert.True(RectArea.isContains(area, new Vector3(9f, 0f, 16f)));
            Assert.True(RectArea.isContains(area, new Vector3(13f, 9f, 22f)));
            Assert.False(RectArea.isContains(area, new Vector3(8.9f, 0f, 18f)));
            Assert.False(RectArea.isContains(area, new Vector3(11f, 0f, 22.1f)));
            // mPos keeps the z value 20 in its y component, so it stores the ground-plane x and z.
            Assert.Equal(20f, area.mPos.y);
        }

        [Fact]
        public void FiltersCloseTheirShareOfTheGapEachStep()
        {
            Host.Reset();
            // A 0.02 s frame with rate 5 gives each filter a 0.1 share of the gap per Update.
            Host.Frame(0.02f);
            FloatFilter number = new FloatFilter(5f);
            AngleFilter angle = new AngleFilter(5f) { Holder = 350f };
            Vector3Filter vector = new Vector3Filter(5f);
            QuaternionFilter rotation = new QuaternionFilter(60f) { Holder = Quaternion.identity };

            // Worked: 0 + 0.1 × 10 = 1, then 1 + 0.1 × 9 = 1.9.
            Assert.Equal(1f, number.Update(10f), 4);
            Assert.Equal(1.9f, number.Update(10f), 4);
            // The angle goes the short way from 350 to 10, a 20° gap, so one step gives 352.
            Assert.Equal(352f, angle.Update(10f), 4);
            Assert.Equal(2f, vector.Update(new Vector3(0f, 20f, 0f)).y, 4);
            // Rate 60 times 0.02 s is a share of 1.2, which is expected to land exactly on the
            // target.
            Assert.True(rotation.Update(Quaternion.Euler(0f, 90f, 0f)) == Quaternion.Euler(0f, 90f, 0f));
        }

        [Fact]
        public void ScrollbarValueIsShownInTheText()
        {
            Host.Reset();
            Host.EchoLog = false;
            GameObject go = new GameObject("Test");
            // Components added while inactive wait for activation, so text and scrollbar are set
            // before the Test component starts.
            go.SetActive(false);
            Test test = go.AddComponent<Test>();
            test.text = go.AddComponent<Text>();
            test.scrollbar = go.AddComponent<Scrollbar>();
            go.SetActive(true);
            Host.Frame();

            test.scrollbar.value = 0.25f;
            Assert.Equal(0.25f.ToString(), test.text.text);
            // Changing the value also writes it to the log as an error.
            Assert.Contains("Error: 0.25", Host.Log);
        }

        [Fact]
        public void TSetsItsFixedRotationEachPhysicsStep()
        {
            Host.Reset();
            Transform t = new GameObject("T").AddComponent<T>().transform;
            // Running 0.05 s takes more than one 0.02 s physics step.
            Host.Run(0.05f);

            // The expected rotation is built as X, then Y, then Z axis quaternions multiplied in
            // that order.
            Quaternion expected = new Quaternion(Mathf.Sin(43.5f), 0f, 0f, Mathf.Cos(43.5f))
                * new Quaternion(0f, Mathf.Sin(166f), 0f, Mathf.Cos(166f))
                * new Quaternion(0f, 0f, Mathf.Sin(97.5f), Mathf.Cos(97.5f));
            Assert.True(t.localRotation == expected);
        }

        [Fact]
        public void CloneGameoverAndStatePieces()
        {
            Texture2D icon = new Texture2D(1, 1);
            ItemVO item = new ItemVO("film", 3, "movie_2D.mp4", icon);
            ItemVO copy = item.Clone();
            Assert.NotSame(item, copy);
            Assert.Equal(new object[] { "film", 3, "movie_2D.mp4" }, new object[] { copy.itemName, copy.itemID, copy.FilmPath });
            // Clone makes a new ItemVO but shares the same icon object.
            Assert.Same(icon, copy.itemIcon);

            UiManager.instance().gameContainer = new GameObject("Game");
            UiManager.instance().gameContainer.SetActive(false);
            // gameover is expected to reactivate the container it was handed.
            UiManager.instance().gameover();
            Assert.True(UiManager.instance().gameContainer.activeSelf);

            Assert.Equal(-1, new NoteDataBase().id);
            Assert.NotNull(new NoteDataBase().data);
            // instance is a property that returns the same object on every read.
            Assert.Same(DataCacheManager.instance, DataCacheManager.instance);
        }
    }
}
