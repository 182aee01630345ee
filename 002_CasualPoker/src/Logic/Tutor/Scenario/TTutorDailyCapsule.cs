/*
 * Builds a standalone capsule timer for the daily-capsule tutor: a CapsuleTimeController
 * registered with the user's event controller, plus a CapsuleTimeNotif over it whose count
 * TDailyCapsuleScenario watches. Dispose unregisters the controller and disposes the notifier,
 * undoing what the constructor set up.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.View.Capsules;

namespace CasualPoker.Logic.Tutor.Scenario
{
    public class TTutorDailyCapsule
    {
        private readonly MainController _mainController;
        private readonly CapsuleTimeController _eventController;
        private readonly CapsuleTimeNotif _timeNotif;

        public TTutorDailyCapsule(MainController mc)
        {
            _mainController = mc;
            _eventController = new CapsuleTimeController(null, null);
            _mainController.userController.eventController.RegisterBasicListener(_eventController);
            _timeNotif = new CapsuleTimeNotif(_eventController);
        }

        public CapsuleTimeNotif timeNotif => _timeNotif;

        public void Dispose()
        {
            _mainController.userController.eventController.UnregisterListener(_eventController);
            _timeNotif.Dispose();
        }
    }
}
