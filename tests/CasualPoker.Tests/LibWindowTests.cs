/*
 * Drives the WinManager window queue and the CircleScroll controller inside EngineScope, which
 * advances engine frames with Frames and FramesUntil. Test windows are TestWindow components that
 * append show and close entries to a shared log, and a WindowRegistrator hands them to WinManager
 * when it becomes active. Every WindowType name starts with a random per-instance prefix so that
 * types never clash in the shared singleton, which the constructor restarts. ManualAnim lets a
 * test decide when a show or close animation ends. The scroll tests build a factory, an element
 * prefab and DOTween-based params, then read back position, scale and depth of the visible
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CircleScroll;
using CircleScroll.DGTween;
using CasualPoker.View.Windows;
using DG.Tweening;
using NorleTia.WinSystem;
using UnityEngine;
using Xunit;

namespace CasualPoker.Tests
{
    /// <summary>001 window system with the WinManager; 001 CircleScroll with its DOTween tweener.</summary>
    public class LibWindowTests : EngineScope
    {
        /// <summary>
        /// Holds each completion callback until the test calls FinishShow or FinishClose.
        /// </summary>
        public class ManualAnim : IOpenCloseAnimation
        {
            private Action _show, _close;
            public bool isShowInProgress { get; private set; }
            public bool isCloseInProgress { get; private set; }
            public void ResetToCloseState() { isShowInProgress = isCloseInProgress = false; _show = _close = null; }
            public void Show(Action onComplete = null) { isShowInProgress = true; _show = onComplete; }
            public void Close(Action onComplete = null) { isCloseInProgress = true; _close = onComplete; }
            /// <summary>
            /// The stored callback is cleared before it fires, so a Show started from inside the
            /// callback keeps its own callback.
            /// </summary>
            public void FinishShow() { isShowInProgress = false; var a = _show; _show = null; a.Fire(); }
            public void FinishClose() { isCloseInProgress = false; var a = _close; _close = null; a.Fire(); }
        }

        public class TestWindow : BaseWindow
        {
            public WindowType type;
            public List<string> log;
            public IOpenCloseAnimation anim;
            /// <summary>
            /// The type comes from a public field, so one component class can stand in for any
            /// registered window.
            /// </summary>
            public override WindowType windowType { get { return type; } }
            /// <summary>
            /// Log entries carry the prefixed nameId, which the assertions strip off again.
            /// </summary>
            protected override void onShow(BaseWindowInfo info) { log.Add("show " + type.nameId); }
            protected override void OnClose() { log.Add("close " + type.nameId); }
            /// <summary>
            /// Returns the animation the test injected, which may be null.
            /// </summary>
            protected override IOpenCloseAnimation CreateOpenCloseAnimation() { return anim; }
        }

        public class TestInfo : BaseWindowInfo
        {
            private readonly WindowType _type;
            private readonly bool _urgent, _single;
            /// <summary>
            /// Requests default to not urgent and single; the tests pass the optional flags only
            /// where they differ.
            /// </summary>
            public TestInfo(WindowType type, bool urgent = false, bool single = true) { _type = type; _urgent = urgent; _single = single; }
            public override WindowType windowType { get { return _type; } }
            public override bool isUrgent { get { return _urgent; } }
            protected override bool isSingle { get { return _single; } }
        }

        /// <summary>
        /// Eight hex characters make each instance's window type names unique.
        /// </summary>
        private readonly string _prefix = Guid.NewGuid().ToString("N").Substring(0, 8) + "_";
        private readonly List<string> _log = new List<string>();
        private WinManager wm { get { return WinManager.instance; } }

        public LibWindowTests()
        {
            // WinManager is a singleton, so queues, blocks and registrations left by another test
            // are cleared first.
            WinManager.instance.Restart();
        }

        private WindowType Type(string name, int priority) { return new WindowType(_prefix + name, priority); }

        private TestWindow Window(WindowType type, IOpenCloseAnimation anim = null)
        {
            var w = new GameObject(type.nameId).AddComponent<TestWindow>();
            w.type = type; w.log = _log; w.anim = anim;
            return w;
        }

        /// <summary>
        /// The object starts inactive so that SceneWindows is assigned before the component's Unity
        /// activation callbacks run on SetActive(true).
        /// </summary>
        private GameObject Registrator(params BaseWindowToRegister[] windows)
        {
            var go = new GameObject("registrator");
            go.SetActive(false);
            go.AddComponent<WindowRegistrator>().SceneWindows = windows;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Gives the active window's name with the prefix removed, or null when no window is
        /// active.
        /// </summary>
        private string Active { get { var w = wm.GetActiveWindow(); return w == null ? null : w.windowType.nameId.Substring(_prefix.Length); } }

        [Fact]
        public void Windows_RegisteredBySceneOpenByUrgencyThenPriority()
        {
            // B has priority 20, A 10, C 5, and U 50 is sent as urgent. The log below shows C
            // opening before B, so a lower number opens earlier.
            var a = Type("A", 10); var b = Type("B", 20); var c = Type("C", 5); var u = Type("U", 50);
            var wa = Window(a); var wb = Window(b); var wc = Window(c); var wu = Window(u);
            var reg = Registrator(wa, wb, wc, wu);
            // A registered window's object stays inactive until the window is shown.
            Assert.True(wm.IsWindowRegistered(c) && !wa.gameObject.activeSelf);

            // A opens at once because nothing is open. B and C wait, and the second A request
            // never produces another show A.
            foreach (var t in new[] { a, b, c, a })
                wm.ShowWindow(new TestInfo(t));
            Assert.Equal("A", Active);
            // An urgent request opens over the active A without closing it: no close A is logged
            // here.
            wm.ShowWindow(new TestInfo(u, urgent: true));
            Assert.Equal("U", Active);
            // Pins the sorting orders after U is shown over A: A has 2 and U has 0.
            Assert.Equal(new[] { 2, 0 }, new[] { wa.sortingOrder, wu.sortingOrder });

            // Back closes the top window U and uncovers A, which was still open.
            Assert.True(wm.HandleBackButtonAction());
            Assert.Equal("A", Active);
            Assert.True(wm.CloseWindow(a));
            // When A closes, the queued C (priority 5) opens before B (priority 20).
            Assert.Equal("C", Active);
            wm.CloseWindow(c);
            wm.CloseWindow(b);
            // Once all windows are closed nothing is queued, and back has nothing to close, so it
            // returns false.
            Assert.False(wm.HasAnyWindowsOrOpenRequests() || wm.HandleBackButtonAction());
            Assert.Equal(new[] { "show A", "show U", "close U", "close A", "show C", "close C", "show B", "close B" },
                _log.Select(s => s.Replace(_prefix, "")));

            // Destroy takes effect at the end of the frame, so the registration is checked only
            // after one frame.
            UnityEngine.Object.Destroy(reg);
            Frames(1);
            Assert.False(wm.IsWindowRegistered(a));
        }

        [Fact]
        public void Windows_QueueRules_ArrivalOrderBlocksDuplicatesRestart()
        {
            // X and Y share priority 7, so only their order of arrival and the blocking can tell
            // them apart.
            var first = Type("first", 1); var x = Type("X", 7); var y = Type("Y", 7); var multi = Type("M", 30);
            Registrator(Window(first), Window(x), Window(y), Window(multi));
            wm.ShowWindow(new TestInfo(first));
            wm.ShowWindow(new TestInfo(y));
            wm.ShowWindow(new TestInfo(x));
            wm.ShowWindow(new TestInfo(multi, single: false));
            wm.ShowWindow(new TestInfo(multi, single: false));
            // Y is blocked twice. The single unblock later does not release it; the second one
            // does, so blocks are counted.
            wm.BlockWindowShowing(y);
            wm.BlockWindowShowing(y);
            // Closing first hands over to the next queued window that is not blocked.
            wm.CloseWindow(first);
            // Y is blocked, so X opens though Y arrived first; X then goes before Y anyway.
            Assert.Equal("X", Active);
            wm.CloseWindow(x);
            // One of Y's two blocks is still in place after this call.
            wm.UnblockWindowShowing(y);
            // Two distinct infos of a non-single type both open, one after the other.
            wm.CloseWindow(multi);
            // The two non-single M requests are kept apart. Closing the first M opens the second.
            Assert.Equal("M", Active);
            wm.CloseWindow(multi);
            // Y stays hidden while one block remains, so nothing is active.
            Assert.Null(wm.GetActiveWindow());
            wm.UnblockWindowShowing(y);
            // Removing the last block opens Y at once.
            Assert.Equal("Y", Active);
            Assert.Equal(new[] { "first", "X", "M", "M", "Y" }, _log.Where(l => l.StartsWith("show")).Select(l => l.Substring(5 + _prefix.Length)));

            wm.ShowWindow(new TestInfo(x));
            // Restart throws away the queued X request along with everything else.
            wm.Restart();
            Assert.False(wm.HasAnyWindowsOrOpenRequests());
        }

        [Fact]
        public void PokerWindowManager_AWindowParkedThroughTwoOpeningsReturnsToTheMainParentWhenItCloses()
        {
            // InfoWindow is covered by two urgent windows and is moved out from under
            // mainWinParent while it waits. Closing it must put it back under mainWinParent.
            var manager = TestScene.Object<PokerWindowManager>();
            var first = RecordingWindow.Register(EWindowType.InfoWindow);
            RecordingWindow.Register(EWindowType.WaitWindow);
            RecordingWindow.Register(EWindowType.SocialConflict);
            wm.ShowWindow(new TestInfo(PokerWindowType.Get(EWindowType.InfoWindow)));
            wm.ShowWindow(new TestInfo(PokerWindowType.Get(EWindowType.WaitWindow), urgent: true));
            wm.ShowWindow(new TestInfo(PokerWindowType.Get(EWindowType.SocialConflict), urgent: true));
            Assert.False(first.transform.IsChildOf(manager.mainWinParent.transform));

            Assert.True(wm.CloseWindow(first.windowType));
            Assert.Same(manager.mainWinParent.transform, first.transform.parent);
        }

        [Fact]
        public void CompositeAnimation_WindowClosesAfterLastChild()
        {
            var a1 = new ManualAnim(); var a2 = new ManualAnim();
            var t = Type("anim", 1); var next = Type("next", 2);
            // The composite runs both child animations, and the window's animation counts as
            // finished only when every child has finished.
            var w = Window(t, new CompositeAnimation(a1, a2));
            Registrator(w, Window(next));
            wm.ShowWindow(new TestInfo(t));
            wm.ShowWindow(new TestInfo(next));
            // This close request comes while the show animation is still running. The assertions
            // below show the window still open afterwards.
            w.TryClose();
            // The children finish their show in the reverse order, and the window still counts as
            // shown only after both have finished.
            a2.FinishShow();
            a1.FinishShow();
            Assert.Equal("anim", Active);
            Assert.False(w.isAnimationInProgress);
            w.TryClose();
            // With one child still closing, the window stays open.
            a1.FinishClose();
            Assert.True(wm.IsWindowOpened(t));
            // The last child finishing closes the window, and the queued next window opens.
            a2.FinishClose();
            Assert.False(wm.IsWindowOpened(t));
            Assert.Equal("next", Active);
        }

        /// <summary>
        /// index identifies an item, so the tests can find which element shows which item.
        /// </summary>
        public class Item : ICircleScrollData { public int index; }

        public class TestElement : BaseCircleScrollElement
        {
            public Item data;
            public int depth;
            public override void SetAlpha(float value) { }
            public override void SetDepth(int value) { depth = value; }
            /// <summary>
            /// Records the item and depth given to an element so the tests can read them back.
            /// </summary>
            protected override void SetData(ICircleScrollData d) { data = (Item)d; }
            protected override void ClearData() { data = null; }
        }

        public class TestFactory : BaseCircleScrollFactory
        {
            /// <summary>
            /// Fills the protected prefab and params fields that the factory would otherwise get
            /// from its serialized state.
            /// </summary>
            public void Setup(BaseCircleScrollElement prefab, BaseCircleScrollParams p) { _elementPrefab = prefab; _params = p; }
        }

        private DGCircleScrollParams ScrollParams()
        {
            var p = ScriptableObject.CreateInstance<DGCircleScrollParams>();
            // Elements move at most 100 units along x, shrink to a scale of 0.5 at the edge, and
            // each tween is linear over 0.5 s.
            p.moveDistance = new Vector2(100, 0);
            p.minPerspectiveScale = 0.5f;
            p.tweenTime = 0.5f;
            p.tweenEase = Ease.Linear;
            return p;
        }

        private TestFactory f;
        private Item[] items;

        private CircleScrollController Scroll()
        {
            var p = ScrollParams();
            f = new GameObject("factory").AddComponent<TestFactory>();
            f.Setup(new GameObject("prefab").AddComponent<TestElement>(), p);
            // The controller shows three elements at a time out of the six items, starting centred
            // on index 0.
            var scroll = new CircleScrollController(f, new CircleScrollTweener(p), 3);
            items = Enumerable.Range(0, 6).Select(i => new Item { index = i }).ToArray();
            scroll.SetData(items, 0);
            return scroll;
        }

        private float X(int index) { return Shown(index).transform.localPosition.x; }

        private TestElement Shown(int index)
        {
            // Finds the one active element that shows the given item index, or null if that item
            // is off screen.
            return f.GetComponentsInChildren<TestElement>(true).SingleOrDefault(e => e.gameObject.activeSelf && e.data != null && e.data.index == index);
        }

        /// <summary>
        /// Passes when the absolute difference between the two values is at most eps.
        /// </summary>
        private static void Near(float e, float a, float eps = 0.01f) { Assert.True(Math.Abs(e - a) <= eps, "expected " + e + " got " + a); }

        [Fact]
        public void CircleScroll_LaysOutArcAndTweensToIndex()
        {
            var scroll = Scroll();
            // The centred item sits at 0 with full scale. Index 1 at 70.71 matches 100·sin 45°,
            // and index 2 at 100 matches 100·sin 90°.
            Near(0f, X(0));
            Near(1f, Shown(0).transform.localScale.x);
            Near(70.71f, X(1));
            Near(100f, X(2));
            // Depth is highest in the centre and falls toward the edge. Index 3 is not on screen.
            Assert.Equal(new[] { 3, 2, 1 }, new[] { Shown(0).depth, Shown(1).depth, Shown(2).depth });
            Assert.Null(Shown(3));

            // An angle ease bends the spacing symmetrically: InQuad puts progress 0.5 at 0.25.
            var eased = ScrollParams();
            eased.angleEase = Ease.InQuad;
            scroll.SetAngleModifier(new DGCircleScrollAngleModifier(eased));
            scroll.SetData(items, 0);
            // 38.27 matches 100·sin(90°·0.25), which is 100·sin 22.5°.
            Near(38.27f, X(1));
            // Passing null removes the angle modifier, so later layouts use the plain arc again.
            scroll.SetAngleModifier(null);

            int started = 0, completed = 0;
            scroll.TweenStart += () => started++;
            scroll.TweenComplete += () => completed++;
            scroll.SetIndex(3);
            Assert.True(FramesUntil(() => completed > 0, 3f));
            // Asking for the index the scroll already shows starts no tween, so the start count
            // stays at 1.
            scroll.SetIndex(3);
            Assert.Equal(1, started);
            Near(0f, X(3));
            // Centred on 3, index 1 is two steps to the left at -100, and index 0 has left the
            // visible window.
            Near(-100f, X(1));
            Assert.Null(Shown(0));

            // An index past the end settles on the last item, 5.
            scroll.SetIndex(99);
            Assert.True(FramesUntil(() => completed > 1, 3f));
            Near(0f, X(5));
        }

        [Fact]
        public void CircleScroll_RetargetMidTween_StartsFromWhereItIs()
        {
            var scroll = Scroll();
            scroll.SetIndex(4);
            // Two 0.1 s frames of a 0.5 s tween leave index 2 somewhere between its start and end.
            Frames(2, 0.1f);
            var before = X(2);
            Assert.True(before > 1f && before < 99f, "mid-tween position " + before);

            scroll.SetIndex(0);
            Frames(1, 0.001f);
            // The new tween starts from the current position, so a near-zero frame moves index 2
            // by at most 2 units.
            Near(before, X(2), 2f);
        }
    }
}
