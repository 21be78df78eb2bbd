/*
 * Lets the user spin a transform with a horizontal drag. A press that hits a collider starts
 * tracking, and the drag distance on release sets the spin speed, which decays by inertiaAmount
 * per second until it is near zero. Holding the press during a spin brakes harder. Speed is
 * clamped to plus or minus maxSpin, with a particle burst when clamped. A swipe prompt appears
 * after five idle seconds.
 */
using UnityEngine;

public class TouchSpinner : MonoBehaviour
{
		public GameObject swipeCTA;
		private float CTATime;
		private float minSpin;
		public ParticleSystem particles;
		public float inertiaAmount = 20;
		private float storeInertia;
		private bool isHit;
		private bool isSwiped;
		private RaycastHit hit;
		public float maxSpin = 1500;
		public Transform toSpin;
		private float spin;
		private float startTouch;
		private float endTouch;
		private float deltaTouch;
		private float pressedInertia=1000;

		void Start ()
		{
				storeInertia = inertiaAmount;
				minSpin = maxSpin * -1;
				swipeCTA.SetActive (false);
		}
	
		void Update ()
		{
				// Idle time accrues only while the prompt is not rendered and nothing is spinning.
				if (swipeCTA.GetComponent<Renderer>().isVisible==false && isSwiped ==false){
						CTATime = CTATime + Time.deltaTime;
						if(CTATime > 5){
								swipeCTA.SetActive(true);
								CTATime =0;
						}
				}
				if (isSwiped == true && isHit == true && Input.GetMouseButton(0)) {
						// Holding the press on a spinning object raises the deceleration to 1000
						// per second, acting as a brake until release restores it.
						inertiaAmount = pressedInertia;
						}
				if (isSwiped == true) {
						// Decay moves spin toward zero from either side, so a spin of 100 at
						// inertia 20 loses about 0.33 each frame at 60 frames per second.
						if (spin < 0) {
								spin = spin + (inertiaAmount * Time.deltaTime);
						}
						if (spin > 0) {
								spin = spin - (inertiaAmount * Time.deltaTime);
						}


						toSpin.RotateAround (toSpin.position, Vector3.back, (spin * Time.deltaTime));

						// Below 2 in magnitude the spin counts as stopped.
						if (spin > -2 && spin < 2) {
								isSwiped = false;
						}
				}

				if (Input.GetMouseButtonDown (0)) {
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast (ray, out hit)) {
								// Any collider under the pointer counts as a hit, not only the
								// spun object.
								if (hit.collider != null) {
										isHit = true;
										swipeCTA.SetActive(false);
										CTATime = 0;
								}
						}
				}

				if (isHit == true && Input.GetMouseButtonDown (0)) {
						// This relies on isHit being set by the raycast earlier in the same frame.
						startTouch = Input.mousePosition.x;
				}

				if (isHit == true && Input.GetMouseButtonUp (0)) {
					inertiaAmount = storeInertia;
						isHit = false;
						endTouch = Input.mousePosition.x;
						deltaTouch = endTouch - startTouch;
				if (deltaTouch != 0) {

										if (isSwiped == true) {
												// A drag during a spin adds to the current speed, so
												// a 200-pixel drag adds 350. The early return skips
												// the clamp below until the next frame.
												spin = spin + (deltaTouch*1.75f);
												return;
										} else {
												spin = (deltaTouch*1.75f);
												isSwiped = true;
										}

								}
				}

				// Clamping at the positive limit emits 50 particles, and at the negative limit
				// 100.
				if (spin > maxSpin) {
						spin = maxSpin;
						particles.Emit (50);

				}
				if (spin < minSpin) {
						spin = minSpin;
						particles.Emit (100);
				}

		}
}
