/*
 * Keeps a label reference and, when initialised, only writes a warning to the Unity log.
 */
using UnityEngine;

namespace CasualPoker.View.Clans
{
    public class ClanNotAvailableView : MonoBehaviour
    {
        [SerializeField] protected UILabel _needArena;

        public void Init()
        {
            Debug.LogWarning("TODO: v3. Do we need NotAvailableView?");
        }
    }
}
