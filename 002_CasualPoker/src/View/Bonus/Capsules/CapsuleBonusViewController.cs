/*
 * Builds capsule window infos in two ways. RunPrediction makes one with no event, for a capsule
 * type known from the purchase; CreateInfoFromEvent makes one from a received event and resolves
 * its capsule type id through game data. Both infos get OnReadyToSendEvent, which forwards the
 * confirmation to CapsuleBonusController.
 */
using CasualPoker.Logic.Controllers;
using CasualPoker.Logic.Controllers.UserLogic;
using CasualPoker.Model;
using CasualPoker.Model.Capsules;
using CasualPoker.Model.Events;
using CasualPoker.View.Common.BaseEvents;

namespace CasualPoker.View.Bonus.Capsules
{
    public class CapsuleBonusViewController : BonusViewController<CapsuleBonusEvent>
    {

        private readonly    UserController                  _userController;

        private readonly    CapsuleBonusController          _capsuleBonusController;

        public CapsuleBonusViewController ( CapsuleBonusController controller, IGameDataController gameData, UserController userController)
			: base ( controller, gameData )
		{
            _capsuleBonusController = controller;
            _userController         = userController;
        }
        
        public void RunPrediction (CapsuleType capsuleType)
        {
            // The null event is what makes the base state read as Prediction until an events
            // update attaches one.
            RunPrediction (new CapsuleBonusInfo(_gameData, _userController, capsuleType, OnReadyToSendEvent, null));
        }

        protected override BaseEventWindowInfo<CapsuleBonusEvent> CreateInfoFromEvent(CapsuleBonusEvent e)
        {
            return new CapsuleBonusInfo(_gameData, _userController, _gameData.GetCapsuleById(e.capsuleTypeId), OnReadyToSendEvent, e);
        }

        private void OnReadyToSendEvent (CapsuleBonusInfo info)
        {
            // Calls from an info that is no longer active, or that has no event yet, are ignored,
            // since only the active event may be removed and confirmed.
            if (_activeInfo != info)
            {
                NorleTia.Log.Error ("[CapsuleBonusViewController] other activeInfo");
                return;
            } 
            if (info.eventData == null)
            {
                NorleTia.Log.Error ("[CapsuleBonusViewController] null eventData");
                return;
            }

            _capsuleBonusController.OnReadyToSendEvent (info.eventData);
        }
    }
}
