/*
 * Sends the device's push token to the server once a token exists and a dispatcher has been set,
 * whichever happens last. The constructor asks for notification permission, subscribes to token
 * refreshes and tries at once; SetDispatcher tries again.
 */
using NorleTia;
using NorleTia.Notifications;
using CasualPoker.Dto.Request.Main;
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.Dispatcher;

namespace CasualPoker.View.Notifications
{
    public class NotificationTokenSender : IDispatcherHolder
    {
        private ICommandDispatcher _dispatcher;
        private bool _needToSendToken;

        public NotificationTokenSender()
        {
            NotificationToken.AskForPermissions();
            NotificationToken.tokenRefresh += OnTokenRefresh;
            OnTokenRefresh(NotificationToken.token);
        }

        /// <summary> === IDispatcherHolder === </summary>
        public bool requireAuthorization
        {
            // True means MainController should hand this holder a dispatcher only for an
            // authorized session.
            get { return true; }
        }

        public void SetDispatcher(ICommandDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
            OnTokenRefresh(NotificationToken.token);
        }

        public void ResetDispatcherField()
        {
            _dispatcher = null;
        }

        private void OnTokenRefresh(string token)
        {
            // Reads the static token rather than the argument, so calls from the constructor and
            // SetDispatcher behave the same way as real refresh events.
            _needToSendToken = !string.IsNullOrEmpty(NotificationToken.token);
            if (_needToSendToken && _dispatcher != null)
            {
                _needToSendToken = false;
                // Unsubscribing stops later token refreshes from sending, but each later
                // SetDispatcher call with a non-empty token still sends.
                NotificationToken.tokenRefresh -= OnTokenRefresh;

                var dto = new SetDevicePushRequestDto(DeviceId.id, NotificationToken.token);
                _dispatcher.SendCommand(dto);
            }
        }
    }
}
