/*
 * Animates a character puppet's hands, eyes and mouth. Awake finds the hand, eye and mouth state
 * objects by hierarchy path, snaps the hands to IdleRotation and enables blinking. Each
 * FixedUpdate compares the local position with the previous step. Below the threshold the hands
 * ease back to the idle pose; otherwise the motion sets clamped target angles. Both hands are then
 * lerped toward their targets, and the same step alternates the eye objects on randomized open and
 * closed durations.
 */
using Library.Extensions;
using UnityEngine;

namespace Core.Enitites.Character {
	public class Puppet : MonoBehaviour {
		[SerializeField] private float movementSpeed = 10f;
		[SerializeField] private float idleSpeed = 3f;
		/// <summary>
		/// The right hand mirrors these angles: it idles at -IdleRotation and is clamped to 360
		/// minus the range.
		/// </summary>
		[Header("Angles are w.r.t. Left Hand")]
		[Range(0f,359f)]
		[SerializeField] private float IdleRotation;
		[Range(0f,359f)]
		[SerializeField] private float minRotation;
		[Range(0f,359f)]
		[SerializeField] private float maxRotation;
		
		private Vector3 prevPosition;
		private Vector3 currPosition;

		/// <summary>
		/// Public variables that can be added to rotations for each hand so that the character hands can be scaled/rotated to a horizontal position
		/// </summary>
		public float leftHandOffset;
		public float rightHandOffset;
		
		private GameObject eyesOpenGO;
		private GameObject eyesClosedGO;
		private float eyesOpenTime = 1.5f;
		private float eyesClosedTime = 0.25f;
		private float initialWait;
		private GameObject mouthOpen;
		private GameObject mouthClosed;

		private enum EyesState {
			EyesOpen,
			EyesClosed,
		}
		
		public Transform leftHand;
		public Transform rightHand;
		public Transform leftHandHolding;
		public Transform rightHandHolding;

		private float leftTargetRotation;
		private float rightTargetRotation;

		private bool isCharacterIdle;

		/// <summary>
		/// Per-axis distance in local units per physics step below which the puppet counts as idle.
		/// </summary>
		private float movementThreshold = 0.01f;

		private void Awake () {
			leftHand = transform.FindByHierarchy( "Body", "Hands", "Left", "Empty State") ;
			leftHandHolding = transform.FindByHierarchy( "Body", "Hands", "Left", "Holding State") ;
			rightHand = transform.FindByHierarchy( "Body", "Hands", "Right", "Empty State") ;
			rightHandHolding = transform.FindByHierarchy( "Body", "Hands", "Right", "Holding State") ;

			currPosition = transform.position;
			SetHandsRotationForcefully(IdleRotation);
			
			eyesOpenGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Open State").gameObject;
			eyesClosedGO = transform.FindByHierarchy("Body", "Head", "Face", "Eyes", "Closed State").gameObject;
			RandomizeEyeBlinking();
			StartEyesBlinking();
			
			mouthOpen  = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Open State").gameObject;
			mouthClosed = transform.FindByHierarchy("Body", "Head", "Face", "Mouth", "Closed State").gameObject;
		}

		private void FixedUpdate () {
			currPosition = transform.localPosition;
			
			// The deltas are in local space, so moving the parent along with the puppet does not
			// swing the hands.
			var deltaX = currPosition.x - prevPosition.x;
			var deltaY = currPosition.y - prevPosition.y;

			if (isCharacterIdle = checkCharacterIdle(deltaX, deltaY)) {
				leftTargetRotation = IdleRotation;
				rightTargetRotation = -IdleRotation;
			} else {
				ChangeHandsRotation(-deltaX * movementSpeed, deltaY * movementSpeed);
			}
			
			prevPosition = transform.localPosition;
			
			// The lerp factor is Time.deltaTime times the speed. With a 0.02 s step and idleSpeed
			// 3, each step closes 6% of the gap to the target.
			leftHand.transform.rotation = Quaternion.Lerp (leftHand.transform.rotation, Quaternion.Euler (0f, 0f, leftTargetRotation + leftHandOffset), Time.deltaTime * (isCharacterIdle? idleSpeed: movementSpeed));
			rightHand.transform.rotation = Quaternion.Lerp (rightHand.transform.rotation, Quaternion.Euler (0f, 0f, rightTargetRotation + rightHandOffset), Time.deltaTime * (isCharacterIdle? idleSpeed: movementSpeed));

			if (canBlink) {
				if ((eyesState.Equals(EyesState.EyesOpen) )) {
					// GameTimeElapsed only advances while blinking is enabled, and nextBlink is
					// pushed forward by the length of the phase just started.
					if ((GameTimeElapsed += Time.deltaTime) > nextBlink) {
						CloseEyes();
						nextBlink += eyesClosedTime;
					}
				}
				else if ((eyesState.Equals(EyesState.EyesClosed) )) {
					if ((GameTimeElapsed += Time.deltaTime) > nextBlink) {
						OpenEyes();
						nextBlink += eyesOpenTime;
					}
				}
			}
		}
		
		/// <summary>
		/// The left angle moves by deltaPosX + deltaPosY within [minRotation, maxRotation], and the
		/// right angle moves by deltaPosX - deltaPosY within [360 - maxRotation, 360 -
		/// minRotation]. With min 20, max 80, left at 50 and deltas 10 and 40, the left angle
		/// reaches 100 and is clamped to 80. The right angle at 300 gives 270 and is clamped up to
		/// 280.
		/// </summary>
		private void ChangeHandsRotation (float deltaPosX, float deltaPosY) {
			var leftAngle = leftHand.rotation.eulerAngles.z;
			var rightAngle = rightHand.rotation.eulerAngles.z;
			
			if( leftAngle + deltaPosX + deltaPosY > maxRotation )
				leftAngle = maxRotation;
			else if( leftAngle + deltaPosX + deltaPosY < minRotation ) 
				leftAngle = minRotation;
			else
				leftAngle = leftAngle + deltaPosX + deltaPosY;
			
			if( rightAngle + deltaPosX - deltaPosY < -maxRotation + 360 )
				rightAngle = -maxRotation + 360;
			else if( rightAngle + deltaPosX - deltaPosY > -minRotation + 360 ) 
				rightAngle = -minRotation + 360;
			else
				rightAngle = rightAngle + deltaPosX - deltaPosY;

			leftTargetRotation = leftAngle;
			rightTargetRotation = rightAngle;
		}

		private void SetHandsRotationForcefully (float rotation) {
			leftHand.transform.rotation = Quaternion.Euler(0,0, rotation);
			rightHand.transform.rotation = Quaternion.Euler(0,0, -rotation);
		}

		/// <summary>
		/// The puppet counts as idle only when both axis deltas lie strictly inside
		/// ±movementThreshold.
		/// </summary>
		private bool checkCharacterIdle (float deltaPosX, float deltaPosY) {
			return deltaPosY < movementThreshold && deltaPosY > -movementThreshold
			                                     && deltaPosX < movementThreshold && deltaPosX > -movementThreshold;
		}
		
		
		private Coroutine eyesBlinkCoroutine;
		private bool canBlink;
		private EyesState eyesState;
		
		public void StartEyesBlinking() {
			canBlink = true;
		}

		/// <summary>
		/// Stops blinking and holds the eyes closed until StartEyesBlinking is called again.
		/// </summary>
		public void Sleep() {
			canBlink = false;
			CloseEyes();
		}
		
		private void OpenEyes() {
			eyesClosedGO.SetActive(false);
			eyesOpenGO.SetActive(true);
			eyesState = EyesState.EyesOpen;
		}
		
		private void CloseEyes() {
			
			eyesClosedGO.SetActive(true);
			eyesOpenGO.SetActive(false);
			eyesState = EyesState.EyesClosed;
		}

		/// <summary>
		/// Open time falls in 1.5 to 2.5 s and closed time in 0.15 to 0.25 s, drawn once per puppet
		/// in Awake.
		/// </summary>
		private void RandomizeEyeBlinking() {
			eyesOpenTime = Random.Range(1.5f, 2.5f);
			eyesClosedTime = Random.Range(0.15f, 0.25f);
			initialWait = Random.Range(0, 1);
		}

		private double nextBlink;
		private double GameTimeElapsed;

		/// <summary>
		/// Exactly one of the two mouth objects is active after each call.
		/// </summary>
		public void OpenMouth(bool open) {
			mouthOpen.SetActive(open);
			mouthClosed.SetActive(!open);
		}
	}
}
