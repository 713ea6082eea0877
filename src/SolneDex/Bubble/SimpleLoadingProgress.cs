/*
 * Animates a loading indicator image with coroutines. Start launches the spin coroutine, which
 * fills the image completely and then rotates it about z on every frame. A second coroutine
 * instead steps the radial fill up in twelve timed steps and then back down.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace SolneDex.Bubble
{
    public class SimpleLoadingProgress : MonoBehaviour
    {
        [SerializeField]
        private Image _loadingImage;

        [SerializeField]
        private float _delay = 0.3f;

        [SerializeField] 
        private float _speed = -360f;
        
		// Use this for initialization
		void Start () {
            StartCoroutine(_LoadingSpinAnim());
		}
		
		// Update is called once per frame
		void Update () {
		
		}

        private IEnumerator _LoadingSpinAnim()
        {
            _loadingImage.fillClockwise = false;
            _loadingImage.fillAmount = 1.0f;

            // Copied once, so later edits to _speed in the Inspector do not change a spin that is
            // already running.
            var speed = _speed;
            while (true)
            {
                var angles = _loadingImage.rectTransform.eulerAngles;
                // Scaled by frame time, so the default of -360 turns one full revolution per
                // second clockwise; a 0.02 s frame turns 7.2 degrees.
                angles.z += Time.deltaTime * speed;

                _loadingImage.rectTransform.eulerAngles = angles;
                yield return null;
            }
        }
        
        private IEnumerator _LoadingAnim()
        {
            float delay = _delay;
            // One twelfth, so i = 12 gives a full image; at the default 0.3 s delay, each fill or
            // empty pass lasts 3.6 s.
            float fTwelfth = 0.083333333333f;

            while (true)
            {
                _loadingImage.fillClockwise = true;
                for (int i = 1; i <= 12; ++i)
                {
                    _loadingImage.fillAmount = i * fTwelfth;
                    yield return new WaitForSeconds(delay);
                }


                _loadingImage.fillClockwise = false;
                for (int i = 1; i <= 12; ++i)
                {
                    _loadingImage.fillAmount = 1.0f - i * fTwelfth;
                    yield return new WaitForSeconds(delay);
                }
            }
        }
    }

}
