/*
 * Tests engine utilities inside EngineScope, which steps frames with Frames and FramesUntil at a
 * chosen time delta. The utilities are pools, layout and motion behaviours, image loading and
 * caching, avatar downloads, device social sign-in, Timer and EventDispatcher. Most tests build
 * GameObjects, run a number of frames, then check positions, callback counts and state. Tests that
 * touch shared singletons reset them before or after use so later tests start clean:
 * ImageStorage.instance, Social.Active, and the Play Games sign-in flag.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using NorleTia.Social;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Utils;
using Utils.Behaviours;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>001 parts on the engine (pools, behaviours, images, avatars, social) and Timer/EventDispatcher.</summary>
    public class LibEngineTests : EngineScope
    {
        /// <summary>
        /// Float comparison with an absolute tolerance, 0.01 by default. The failure message shows
        /// both values.
        /// </summary>
        static void Near(float e, float a, float eps = 0.01f) { Assert.True(Math.Abs(e - a) <= eps, "expected " + e + " got " + a); }

        /// <summary>
        /// An empty component, used as the pool prefab and as the avatar owner.
        /// </summary>
        public class Pooled : MonoBehaviour { }

        [Fact]
        public void SimpleParentPrefabPool_ReusesAndReparents()
        {
            var parent = new GameObject("parent").transform;
            var elsewhere = new GameObject("elsewhere").transform;
            var prefab = new GameObject("prefab").AddComponent<Pooled>();
            // The pool places new objects under parent, and ReturnObject moves an object back
            // under parent. A returned object is handed out again before a new one is created, so
            // two GetObject calls after one return still mean created is 2.
            var pool = new SimpleParentPrefabPool<Pooled>(parent, prefab);
            int created = 0, destroyed = 0;
            pool.OnCreateObject += o => created++;
            pool.OnDestroyObject += o => destroyed++;

            var a = pool.GetObject();
            var b = pool.GetObject();
            Assert.Same(parent, a.transform.parent);
            a.transform.SetParent(elsewhere, false);
            b.transform.SetParent(elsewhere, false);
            pool.ReturnObject(a);
            Assert.Same(parent, a.transform.parent);
            Assert.Same(a, pool.GetObject());
            Assert.Equal(2, created);

            // Flush brings b, which is still out, back under parent. Clear then destroys both
            // pooled objects. Unity destruction only takes effect after a frame, so the == null
            // check waits for Frames(1).
            pool.Flush();
            Assert.Same(parent, b.transform.parent);
            pool.GetObject();
            pool.Clear();
            Assert.Equal(2, destroyed);
            Frames(1);
            Assert.True(a == null && b == null);
        }

        public class TestAlignRow : AlignRow
        {
            /// <summary>
            /// Sets the protected fields that Align reads, since no scene wiring supplies them in a
            /// test.
            /// </summary>
            public void Setup(GameObject[] objects, EDirection direction) { _allObjects = objects; _direction = direction; }
        }

        [Fact]
        public void Behaviours_AlignRowAndLagPosition()
        {
            // Objects start 50 apart going down: 0, −50, −100, −150. Once objs[1] is hidden, Align
            // closes the gap, so objs[2] moves to −50 and objs[3] moves to −100.
            var objs = new GameObject[4];
            for (int i = 0; i < objs.Length; i++)
                (objs[i] = new GameObject("o" + i)).transform.localPosition = new Vector3(0, i * -50, 0);
            var row = new GameObject("row").AddComponent<TestAlignRow>();
            row.Setup(objs, AlignRow.EDirection.Vertical);
            row.Align();
            objs[1].SetActive(false);
            row.Align();
            Near(-50f, objs[2].transform.localPosition.y);
            Near(-100f, objs[3].transform.localPosition.y);

            // After its target is set, one 1/60-second frame moves LagPosition a quarter of the
            // way, 25 of 100. It disables itself on arrival, snapped exactly to the target.
            var lag = new GameObject("lag").AddComponent<LagPosition>();
            Frames(1, 1f / 60);
            lag.SetTargetPosition(new Vector3(100, 0, 0));
            Frames(1, 1f / 60);
            Near(25f, lag.transform.localPosition.x, 0.1f);
            Assert.True(FramesUntil(() => !lag.enabled, 5f, 1f / 60));
            Assert.Equal(new Vector3(100, 0, 0), lag.transform.localPosition);
        }

        [Fact]
        public void BezierMoveObject_MovesAlongCurveAndCompletes()
        {
            var t = new GameObject("fly").transform;
            // The control points have x values 0, 2, 4 and 6, evenly spaced, so on this cubic x
            // equals 6t. With linear ease over 1 second, five 0.1-second frames reach t = 0.5,
            // which gives x = 3.
            var mover = new BezierMoveObject(t, false);
            var p3 = new Vector3(6, 2, 0);
            mover.SetCurve(new[] { Vector3.zero, new Vector3(2, 4, 0), new Vector3(4, 0, 0), p3 });
            int completed = 0;
            mover.OnComplete += m => completed++;
            mover.Move(1f, 0f, Ease.Linear);
            Frames(5, 0.1f);
            Near(3f, t.localPosition.x, 0.1f);
            Assert.True(FramesUntil(() => completed == 1, 3f));
            Assert.Equal(p3, t.localPosition);

            // Terminate stops a running move, so OnComplete is not raised a second time.
            mover.Move(1f, 0f, Ease.Linear);
            mover.Terminate();
            Frames(15, 0.1f);
            Assert.Equal(1, completed);
        }

        public class TestImageLoader : ImageLoader
        {
            /// <summary>
            /// These properties expose the protected image fields. Setup creates those fields,
            /// since no scene assigns them.
            /// </summary>
            public GameObject defaultImage { get { return _defaultImage; } }
            public UITexture image { get { return _image; } }
            public TestImageLoader Setup() { _image = new GameObject("i").AddComponent<UITexture>(); _defaultImage = new GameObject("d"); return this; }
        }

        private static TestImageLoader Loader() { return new GameObject("loader").AddComponent<TestImageLoader>().Setup(); }

        [Fact]
        public void ImageLoader_ShowsStoredTextureAndReleasesIt()
        {
            // ImageStorage is a singleton, so it is reset at the start and end. Saving and then
            // releasing leaves the texture stored but no longer retained.
            var storage = ImageStorage.instance;
            storage.Reset();
            var tex = new Texture2D(4, 4);
            storage.SaveAndRetainTexture("mem://a", tex);
            storage.ReleaseTexture("mem://a");

            var loader = Loader();
            int calls = 0;
            // A texture already in storage is shown synchronously: the callback runs once, the
            // image is active and the default is hidden.
            loader.LoadPhoto("mem://a", () => calls++);
            Assert.Same(tex, loader.image.mainTexture);
            Assert.True(calls == 1 && loader.image.gameObject.activeSelf && !loader.defaultImage.activeSelf);

            for (int i = 0; i < 101; i++)
                storage.SaveAndRetainTexture("mem://x" + i, new Texture2D(2, 2));
            Assert.True(storage.HasTexture("mem://a"));

            loader.LoadPhoto(null, () => calls++);
            Assert.True(calls == 2 && loader.defaultImage.activeSelf && loader.image.mainTexture == null);
            storage.ReleaseTexture("mem://x0");
            storage.SaveAndRetainTexture("mem://y", new Texture2D(2, 2));
            Assert.False(storage.HasTexture("mem://a"));
            storage.Reset();
        }

        [Fact]
        public void ImageLoader_AFinishCallbackThatLoadsAnotherPictureIsCalledOnce()
        {
            var storage = ImageStorage.instance;
            storage.Reset();
            storage.SaveAndRetainTexture("mem://a", new Texture2D(4, 4));
            storage.ReleaseTexture("mem://a");
            var loader = Loader();
            int first = 0, second = 0;
            // Only the first call loads again, so a callback fired twice is counted instead of recursing without end.
            loader.LoadPhoto("mem://a", () => { if (++first == 1) loader.LoadPhoto(null, () => second++); });
            // The outer callback runs once and the nested null load runs its own callback once.
            // The loader ends showing the default image.
            Assert.Equal(new[] { 1, 1 }, new[] { first, second });
            Assert.True(loader.defaultImage.activeSelf);
            storage.Reset();
        }

        [Fact]
        public void ImageLoader_FailedDownloadsShowDefault_AndFreeTheSlot()
        {
            // One download at a time: the second loader waits for the slot. Given a new url while
            // waiting, it hands back its old callback first and then loads only the new one.
            var first = Loader();
            var second = Loader();
            var calls = new List<string>();
            first.LoadPhoto("bad://host/3.png", () => calls.Add("first"));
            second.LoadPhoto("bad://host/4.png", () => calls.Add("old"));
            second.LoadPhoto("bad://host/5.png", () => calls.Add("new"));
            // Right away only the displaced callback has run, and the first loader hides its image
            // while it downloads.
            Assert.Equal(new[] { "old" }, calls);
            Assert.False(first.image.gameObject.activeSelf);
            Assert.True(FramesUntil(() => calls.Count == 3, 20f, 0.1f, 5));
            Frames(20, 0.1f);
            // The first loader's failure frees the slot. Only then does the second loader try its
            // new url. Both loaders end on the default image.
            Assert.Equal(new[] { "old", "first", "new" }, calls);
            Assert.True(first.defaultImage.activeSelf && second.defaultImage.activeSelf);
        }

        [Fact]
        public void AvatarDownloader_FailureReportsErrorAndLeavesCache()
        {
            var owner = new GameObject("owner").AddComponent<Pooled>();
            var avatar = new GameObject("avatar").AddComponent<UITexture>();
            var cache = new Dictionary<string, WWW>();
            string error = null;
            // The downloader enters its request in the cache as soon as it is built. On failure it
            // reports the error, removes the entry and hides the avatar.
            new AvatarDownloader(owner, avatar, "bad://host/a.png", e => error = e, cache);
            Assert.True(cache.ContainsKey("bad://host/a.png"));
            Assert.True(FramesUntil(() => error != null, 20f, 0.1f, 5));
            Assert.Empty(cache);
            Assert.False(avatar.gameObject.activeSelf);
        }

        class GrantingPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public string userName { get { return "u"; } }
            public string id { get { return "u1"; } }
            public bool authenticated { get; private set; }
            /// <summary>
            /// Authenticates synchronously and always succeeds, so the following check needs no
            /// frames.
            /// </summary>
            public void Authenticate(Action<bool, string> callback) { authenticated = true; callback(true, null); }
        }

        [Fact]
        public void DeviceSocialNet_AuthStates()
        {
            // With the Local platform and the mock, authentication fails after some frames. The
            // state becomes AuthError and a new attempt is allowed.
            UnityEngine.Social.Active = new Local();
            var net = new DeviceSocialNet(new MockDeviceSocialPlatform());
            var results = new List<bool>();
            net.OnAuthComplete += results.Add;
            net.Authenticate();
            Assert.True(FramesUntil(() => results.Count == 1, 2f));
            Assert.False(results[0]);
            Assert.True(net.state == DeviceSocialNet.EState.AuthError && net.isCanCallAuth);

            UnityEngine.Social.Active = new GrantingPlatform();
            net.Authenticate();
            UnityEngine.Social.Active = null;
            Assert.True(net.isAuthSuccess);
            // Authenticating while already authenticated throws. SignOut returns the state to
            // Undefined, and signing out again throws.
            Assert.Throws<Exception>(() => net.Authenticate());
            net.SignOut();
            Assert.Equal(DeviceSocialNet.EState.Undefined, net.state);
            Assert.Throws<Exception>(() => net.SignOut());
        }

        [Fact]
        public void DeviceSocialNet_AndroidSignInCompletesWhenThePlayerIsAlreadySignedIn()
        {
            // The flag makes Play Games grant sign-in. The second DeviceSocialNet meets an already
            // signed-in player and must still reach success. The finally block restores the flag
            // and sign-in state for other tests.
            GooglePlayGames.PlayGamesPlatform.grantSignInForTests = true;
            try
            {
                var first = new DeviceSocialNet(new AndroidSocialPlatform());
                first.Authenticate();
                Assert.True(FramesUntil(() => first.isAuthSuccess, 2f));
                var second = new DeviceSocialNet(new AndroidSocialPlatform());
                second.Authenticate();
                Assert.True(FramesUntil(() => second.isAuthSuccess, 2f));
            }
            finally
            {
                GooglePlayGames.PlayGamesPlatform.grantSignInForTests = false;
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                UnityEngine.Social.Active = null;
            }
        }

        [Fact]
        public void Timer_DelayTickAndRepeatCounts()
        {
            int delayed = 0, ticks = 0, thrice = 0;
            Action onDelay = () => delayed++, onTick = () => ticks++;
            var timer = Timer.instance;
            timer.AddDelayCall(onDelay, 0.55f);
            timer.AddTickTimer(onTick, 0.25f);
            timer.Add(() => thrice++, 0.1f, 3);
            // Five 0.1-second frames make 0.5 seconds. The 0.55 delay has not fired yet, and the
            // three-times call has used all three runs at 0.1, 0.2 and 0.3.
            Frames(5, 0.1f);
            Assert.Equal(new[] { 0, 3 }, new[] { delayed, thrice });
            Frames(1, 0.1f);
            // At 0.6 seconds the delay fires once and is then dropped. The 0.25 tick has fired
            // twice, at 0.25 and 0.5.
            Assert.Equal(new[] { 1, 2 }, new[] { delayed, ticks });
            Assert.False(timer.HasCallback(onDelay));
            timer.Remove(onTick);
            Frames(10, 0.1f);
            // After onTick is removed, ten more frames change no count.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { delayed, ticks, thrice });
        }

        [Fact]
        public void EventDispatcher_SingleCallsRunOnceAtFrameEnd()
        {
            var dispatcher = EventDispatcher.instance;
            var order = new List<string>();
            Action single = () => order.Add("single");
            Action removed = () => order.Add("removed");
            Action onUpdate = () => order.Add("update");
            dispatcher.OnUpdate += onUpdate;
            // Adding the same single call twice runs it only once, and a removed single call never
            // runs. Single calls run after OnUpdate and only in the first frame, so two frames
            // give update, single, update.
            dispatcher.AddSingleCall(single);
            dispatcher.AddSingleCall(single);
            dispatcher.AddSingleCall(removed);
            dispatcher.RemoveSingleCall(removed);
            Frames(2);
            dispatcher.OnUpdate -= onUpdate;
            Assert.Equal(new[] { "update", "single", "update" }, order);
        }
    }
}
