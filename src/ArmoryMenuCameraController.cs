/*
 * Moves the armory camera between fixed viewpoints and lets the player orbit it. Each view method
 * only picks a target transform and clears _positionCheck. FixedUpdate then glides the camera to
 * that target while facing the look-at point. Once the camera arrives, it switches to orbiting
 * with horizontal mouse input.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ArmoryMenuCameraController : MonoBehaviour {

    [SerializeField]
    private Transform _characterStartCameraTransform;
    [SerializeField]
    private Transform _startCameraTransform;
    [SerializeField]
    private Transform _transformForCameraWithOneHandWeapon;
    [SerializeField]
    private Transform _transformForCameraWithTwoHandWeapon;
    [SerializeField]
    private Transform _transformForCameraWithShield;

    [SerializeField]
    private Transform _transformForLockAt;

    /// <summary>
    /// Becomes true on arrival and stays true until a view method clears it. Orbiting moves the
    /// camera off the target, and without this flag the camera would be pulled straight back.
    /// </summary>
    private bool _positionCheck;

    private Transform _targetPosition;

    public static ArmoryMenuCameraController Instance;
    private void Awake() {
        Instance = this;
    }
    // Use this for initialization
    private void Start () {
        // Gives _targetPosition a value before FixedUpdate reads it.
        OnStartCamera();
    }
    /// <summary>
    /// виды камер
    /// </summary>
    public void OnCharStatMenu() {
        _targetPosition = _characterStartCameraTransform;
        _positionCheck = false;
    }
    public void OnStartCamera() {
        _targetPosition = _startCameraTransform;
        _positionCheck = false;
    }
    public void OnOneHandWeaponCamera() {
        _targetPosition = _transformForCameraWithOneHandWeapon;
        _positionCheck = false;
    }
    public void OnTwoHandWeaponCamera() {
        _targetPosition = _transformForCameraWithTwoHandWeapon;
        _positionCheck = false;
    }
    public void OnShieldCamera() {
        _targetPosition = _transformForCameraWithShield;
        _positionCheck = false;
    }
	private void FixedUpdate () {
        transform.LookAt(_transformForLockAt);
        // двигаться к цели, если не достиг
        if (transform.position != _targetPosition.position && _positionCheck == false) {
            // Moves at most 3 units per second. With a 0.02 s fixed step that is 0.06 units per
            // step, and MoveTowards lands exactly on the target on the last step, so the equality
            // check can succeed.
            transform.position = Vector3.MoveTowards(transform.position, _targetPosition.position, 3.0f * Time.fixedDeltaTime);
        } else {//вращаться, если достиг
            _positionCheck = true;
            // Rotates about the world up axis through the look-at point at 150 degrees per second
            // per unit of the Mouse X axis. With no input the axis reads 0 and the camera stays
            // still.
            transform.RotateAround(_transformForLockAt.position, Vector3.up, 150.0f* Time.fixedDeltaTime * CrossPlatformInputManager.GetAxis("Mouse X"));
        }
    }
}
