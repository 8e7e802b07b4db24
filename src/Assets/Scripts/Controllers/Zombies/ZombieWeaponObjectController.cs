/*
 * Flies a thrown object along a curved path toward a random point near the viewer. Once it comes
 * close enough, it plays a hit sound, shows a pair of screen overlay images and destroys itself.
 * Awake finds the audio source, the head transform and the left and right overlay Images by scene
 * object names, so those objects must exist when it spawns. Start builds a three-point Catmull-Rom
 * path with DOTween, and Update waits for the object's z to drop below 2. The overlays' height
 * follows the head's pitch; their horizontal placement follows its yaw, or the object's screen x
 * when the yaw is near the front.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Controllers.Zombies
{
    public class ZombieWeaponObjectController : MonoBehaviour
    {
        public AudioClip HitScreenAudioClip;
        private AudioSource audioSource;
        /// <summary>
        /// Start point, raised apex and end point of the flight path.
        /// </summary>
        private Vector3[] wayPoints = new Vector3[3];
        private Vector3 direction;
        private Image screenEffect_L;
        private Image screenEffect_R;
        private Transform cameraHead;
        private int randomX;
        private int randomY;

        void Awake()
        {
            audioSource = GameObject.Find("GameSceneCardboard").transform.FindChild("PositionCamera").GetComponent<AudioSource>();
            cameraHead = GameObject.Find("GameSceneCardboard").transform.FindChild("Head").transform;

            screenEffect_L = GameObject.Find("DangerousTips").transform.FindChild("GreenShitEffectsCanvas").transform.FindChild("greenshiteffect_2_L").GetComponent<Image>();
            screenEffect_R = GameObject.Find("DangerousTips").transform.FindChild("GreenShitEffectsCanvas").transform.FindChild("greenshiteffect_2_R").GetComponent<Image>();
        }

        void Start()
        {
            // The target sits at a random x in [-1, 1], height 2.5 and z 0; z 0 is below the 2
            // that Update tests, so a flight that reaches its end triggers the hit.
            var x = UnityEngine.Random.Range(-1f, 1f);
            Vector3 v3 = new Vector3(x, 2.5f, 0);
            transform.Rotate(-135, 0, 0);
            wayPoints[0] = transform.position;
            wayPoints[2] = v3;
            direction = v3 - transform.position;
            // The apex lies 60% of the way along the straight line and 4 units higher; for
            // example, from (0, 1, 10) to (0.5, 2.5, 0) the apex is (0.3, 5.9, 4).
            Vector3 temp = transform.position + direction * 0.6f;
            wayPoints[1] = new Vector3(temp.x, temp.y + 4.0f, temp.z);
            // Half-second flight along a Catmull-Rom curve in Full3D mode with path resolution 10.
            transform.DOPath(this.wayPoints, 0.5f, PathType.CatmullRom, PathMode.Full3D, 10);
        }

        void Update()
        {
            // A z below 2 counts as hitting the screen; every branch below destroys the object, so
            // the sound and overlays fire once.
            if (transform.position.z < 2)
            { 
                audioSource.PlayOneShot(HitScreenAudioClip);//播放音效

                float offset_move = 210;//动画的效果范围？
                Vector3 cameraRotation = cameraHead.rotation.eulerAngles;
                // The modulo and the negative check keep the pitch within 0 to 360 before it is
                // compared with 180.
                cameraRotation.x %= 360;
                if (cameraRotation.x < 0)
                {
                    cameraRotation.x += 360;
                }
                // For pitch above 180, offset = 420·cos²(pitch) − 290: 330° gives cos² = 0.75 and
                // an offset of 25, while 270° gives −290. Any pitch up to 180 gives 210 − 80 =
                // 130.
                if (cameraRotation.x > 180)
                {
                    float cur = (cameraRotation.x / 360) * 2 * (float)Math.PI;
                    float y = Mathf.Cos(cur) * Mathf.Cos(cur);
                    offset_move = (offset_move * y * 2) - 290;
                }
                else
                {
                    offset_move = offset_move - 80;
                }

                // Yaw strictly between 50 and 180 puts the pair at fixed x positions −515 and 125;
                // the next branch mirrors this for yaw between 180 and 310.
                if (cameraRotation.y > 50 && cameraRotation.y < 180)
                {
                    // An overlay that is already showing keeps its earlier position; only a hidden
                    // one is moved.
                    if (!(screenEffect_L.enabled))
                    {
                        screenEffect_L.enabled = true;
                        screenEffect_L.rectTransform.localPosition = new Vector2(-515, offset_move);
                    }
                    if (!(screenEffect_R.enabled))
                    {
                        screenEffect_R.enabled = true;
                        screenEffect_R.rectTransform.localPosition = new Vector2(125, offset_move);
                    }
                    Destroy(gameObject);
                }

                else if (cameraRotation.y > 180 && cameraRotation.y < 310)
                {
                    if (!(screenEffect_L.enabled))
                    {
                        screenEffect_L.enabled = true;
                        screenEffect_L.rectTransform.localPosition = new Vector2(-125, offset_move);
                    }
                    if (!(screenEffect_R.enabled))
                    {
                        screenEffect_R.enabled = true;
                        screenEffect_R.rectTransform.localPosition = new Vector2(515, offset_move);
                    }
                    Destroy(gameObject);
                }
                else
                {
                    // Yaw at or below 50, at or above 310, or exactly 180 lands here, where the
                    // overlay x follows the object's screen x.
                    Vector3 cameraPos = Camera.main.WorldToScreenPoint(transform.position);
                    // Linear map from screen x, clamped to [−515, −125]: a screen x of 354.6 gives
                    // −640, which is clamped to −515, and 909.6 gives exactly −125.
                    float shitEffect_LMove = ((515 * (cameraPos.x - 354.6f)) / 555) - 640;
                    if (shitEffect_LMove < -515)
                    {
                        shitEffect_LMove = -515;
                    }
                    if (shitEffect_LMove > -125)
                    {
                        shitEffect_LMove = -125;
                    }
                    if (!(screenEffect_L.enabled))
                    {
                        screenEffect_L.enabled = true;
                        // Above −320, the left image shifts 55 further left and the right one sits
                        // at 570 + x (x = −125 gives −180 and 445); otherwise the right one sits
                        // at 640 + x (x = −515 gives 125).
                        if (shitEffect_LMove > -320)
                        {
                            screenEffect_L.rectTransform.localPosition = new Vector2((shitEffect_LMove - 55), offset_move);
                        }
                        else
                        {
                            screenEffect_L.rectTransform.localPosition = new Vector2(shitEffect_LMove, offset_move);
                        }
                    }
                    if (!(screenEffect_R.enabled))
                    {
                        screenEffect_R.enabled = true;
                        if (shitEffect_LMove > -320)
                        {
                            screenEffect_R.rectTransform.localPosition = new Vector2((570 + shitEffect_LMove), offset_move);
                        }
                        else
                        {
                            screenEffect_R.rectTransform.localPosition = new Vector2((640 + shitEffect_LMove), offset_move);
                        }
                    }
                    Destroy(gameObject);
                }
            }
        }
    }
}
