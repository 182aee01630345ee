// Stand-in for DOTween's hidden updater (DG.Tweening.Core): the "[DOTween]" object's behaviour that steps tweens by Time.deltaTime.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(Time.deltaTime);
        }

        private void OnDestroy()
        {
            TweenManager.Clear(this);
        }
    }
}
