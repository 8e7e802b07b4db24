/*
 * Holds a UI Image slot, SelectUi, and exposes OnSelect(bool) for callers; none of its methods
 * perform any action.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// select the gun.
    /// </summary>
    public class SelectGun : MonoBehaviour
    {
        public Image SelectUi;

        private void Start()
        {
            
        }

        private void Update()
        {

        }

        public void OnSelect(bool isSelect)
        {
        }
    }
}
