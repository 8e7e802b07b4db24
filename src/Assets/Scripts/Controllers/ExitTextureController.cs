/*
 * Makes this object's renderer alternate between ExitTexture_01 and ExitTexture_02. Update runs a
 * two-phase timer: isDown picks the texture, tempTime collects frame time, and once it reaches
 * timeInterval it is reset and the phase flips. Start has to run first to cache the Renderer.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class ExitTextureController : MonoBehaviour
    {
        public Texture ExitTexture_01;
        public Texture ExitTexture_02;
        
        /// <summary>
        /// current texture renderer.
        /// </summary>
        private Renderer renderer;
        /// <summary>
        /// temp time, time to date timeinterval, reset.
        /// </summary>
        private float tempTime;
        /// <summary>
        /// is convert.
        /// </summary>
        private bool isDown;
        /// <summary>
        /// time interval.
        /// </summary>
        private float timeInterval = 0.5f;

        private void Start()
        {
            renderer = GetComponent<Renderer>();
            isDown = true;
        }

        private void Update()
        {
            if (isDown)
            {
                if (tempTime < timeInterval)
                {
                    tempTime += Time.deltaTime;
                    // Reading renderer.material gives this renderer its own material instance, so
                    // the swap does not change other objects that share the material.
                    renderer.material.mainTexture = ExitTexture_01;
                }
                else
                {
                    // The frame that reaches the interval only resets, so each texture is held for
                    // slightly over 0.5 seconds.
                    tempTime = 0f;
                    isDown = false;
                }
            }
            else
            {
                if (tempTime < timeInterval)
                {
                    tempTime += Time.deltaTime;
                    renderer.material.mainTexture = ExitTexture_02;
                }
                else
                {
                    tempTime = 0f;
                    isDown = true;
                }
            }
        }
    }
}
