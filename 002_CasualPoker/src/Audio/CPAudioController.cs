using NorleTia.Audio;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.States;
using UnityEngine;

namespace CasualPoker.Audio
{
    public static class CPAudioController
    {
        private static MainController s_mainController;
        private static AudioContainer s_container;
        private static int _eventPlayCounter;
        private class CPAudioSystemImplementation : AudioSystemImplementation<EChannel>
        {
            public override bool IsMusicChannel(EChannel tag)
            {
                return tag == EChannel.Background;
            }
        }

        public static void Init(MainController mainController, AudioContainer container)
        {
            if (isInited)
            {
                throw new System.Exception("[CPAudioController] already inited");
            }
            s_mainController = mainController;
            if (s_mainController != null)
            {
                UICamera.onClick += OnClick;
                s_mainController.OnGameStateChanged += OnGameStateChanged;
            }
            s_container = container;
            AudioSystem<EChannel>.Init(new CPAudioSystemImplementation());
        }

        private static bool isInited
        {
            get
            {
                return s_container != null;
            }
        }

        public static IChannel musicChannel
        {
            get
            {
                return AudioSystem<EChannel>.channelsCollection.GetChannel(EChannel.Background);
            }
        }

        public static IChannel eventChannel
        {
            get
            {
                return AudioSystem<EChannel>.channelsCollection.GetChannel(EChannel.Event);
            }
        }

        public static IChannel eventOptionalChannel
        {
            get
            {
                return AudioSystem<EChannel>.channelsCollection.GetChannel(EChannel.EventOptional);
            }
        }

        public static void PlayEventOptionalLooped(EEventTag eventTag)
        {
            TryPlaySound(EChannel.EventOptional, eventTag, true);
        }

        public static void PlayEvent(EEventTag eventTag)
        {
            _eventPlayCounter++;
            TryPlaySound(EChannel.Event, eventTag, false);
        }

        public static void PlayEventParallel(EEventTag eventTag)
        {
            _eventPlayCounter++;
            TryPlaySound(EChannel.Event, eventTag, false, 0, NewSoundBehaviour.PersonallyParallel);
        }

        public static void PlayEventDelayed(EEventTag eventTag, float delay)
        {
            TryPlaySound(EChannel.Event, eventTag, false, delay);
        }

        private static void TryPlaySound(EChannel channelTag, EEventTag eventTag, bool loop, float delay = 0.0f, NewSoundBehaviour beh = NewSoundBehaviour.StopCurrent)
        {
            if (eventTag == EEventTag.Unknown)
            {
                return;
            }
            if (!isInited)
            {
                Debug.LogWarningFormat("[CPAudioController] not inited: {0} {1}", channelTag, eventTag);
                return;
            }
            var channelData = s_container.GetChannelContent(channelTag);
            if (channelData == null)
            {
                Debug.LogWarningFormat("[CPAudioController] null  channel data: {0} {1}", channelTag, eventTag);
                return;
            }
            var clip = channelData.GetSourceByTag(eventTag);
            if (clip == null)
            {
                Debug.LogWarningFormat("[CPAudioController] null  clip: {0} {1}", channelTag, eventTag);
                return;
            }
            var channel = AudioSystem<EChannel>.channelsCollection.GetChannel(channelTag);
            channel.Play(clip, beh, loop, delay);
        }

        // CONTROLLER DEPENDET STUFF
        private static void OnClick(GameObject go)
        {
            if ( go.GetComponent<UIButton>() != null ||
                 go.GetComponent<UIEventTrigger>() != null ||
                 go.GetComponent<UIButtonScale>() != null)
            {
                _eventPlayCounter = 0;
                EventDispatcher.instance.OnLateUpdate -= OnLateUpdateGlobalClickHandler;
                EventDispatcher.instance.OnLateUpdate += OnLateUpdateGlobalClickHandler;
            }
        }

        private static void OnLateUpdateGlobalClickHandler()
        {
            EventDispatcher.instance.OnLateUpdate -= OnLateUpdateGlobalClickHandler;

            if (_eventPlayCounter > 0)
            {
                return;
            }

            switch (s_mainController.gameState)
            {
                case EGameState.MainMenu:
                    TryPlaySound(EChannel.Event, EEventTag.MenuTap, false);
                    break;
                case EGameState.BattleInProgress:
                    TryPlaySound(EChannel.Event, EEventTag.BattleFcrTap, false);
                    break;
            }
        }

        private static void OnGameStateChanged(EGameState state)
        {
            switch (state)
            {
                case EGameState.MainMenu:
                    TryPlaySound(EChannel.Background, EEventTag.MainMenu, true);
                    break;
                case EGameState.BattleInProgress:
                    TryPlaySound(EChannel.Background, EEventTag.Battle, true);
                    break;
                default:
#if DEBUG
                    Debug.LogWarningFormat("[CPAudioController] state {0} not found", state);
#endif
                    break;
            }
        }
    }
}
