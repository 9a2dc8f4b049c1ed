/*
 * Lets a UI element be dragged by touch within limits computed from the camera viewport and its
 * collider, then keeps it gliding after release with a velocity that decays over one second. On
 * press it subscribes to the tk2d UI manager's input updates and records the touch-to-object
 * offset so the item does not jump. On release it unsubscribes and Update carries the slide. Every
 * move is followed by ValidatePosition, which clamps the local position to minPos..maxPos.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dUIItem))]
[RequireComponent(typeof(BoxCollider))]
public class UDDragItem : MonoBehaviour {

  public string label { get; set; }

  [SerializeField] private Camera view = null;
  [SerializeField] private Vector2 minPos;
  [SerializeField] private Vector2 maxPos;

  private bool isBtnActive = false;

  private Vector3 offset = Vector3.zero;

  private Vector2 slideVelocity = Vector2.zero;

  private bool sliding;
  private float SLIDE_DECAY_TIME = 1f;
  private float slideDecayTimer;

  private tk2dUIItem uiItem;

  private Vector2 previousPos = Vector2.zero;

  [ContextMenu("Calculate min max")]
  private void CalculateMinMax() {
    BoxCollider collider = base.GetComponent<BoxCollider>();
    Vector3 size = collider.size;

    Vector2 buttonSize = new Vector2(size.x, size.y);

    Vector3 parentPosition = base.transform.parent.position;

    // The viewport's right and top edges in world space, taken relative to the parent, give the
    // extent the item may occupy.
    Vector2 viewTopRightPoint = new Vector2(view.ViewportToWorldPoint(Vector3.right).x - parentPosition.x, view.ViewportToWorldPoint(Vector3.up).y - parentPosition.y);

    // maxPos starts at the local origin and minPos one button size short of the top-right point;
    // after the y minimum is set to 0 both y limits are 0, so ValidatePosition pins local y to 0
    // and only x can move.
    this.minPos = viewTopRightPoint - buttonSize;
    this.maxPos = Vector2.zero;

    // This local is center.x minus half the width, the collider's left edge relative to the pivot;
    // e.g. center 50 and width 100 give 0, center 0 gives -50. Both x limits are shifted by it.
    float offset = 0.5f * (collider.center.x * 2 - size.x);

    this.minPos.y = 0;
    this.minPos.x -= offset;
    this.maxPos.x -= offset;

  }

  void Awake() {
    // The item starts at its parent's origin before its limits are computed and applied.
    transform.localPosition = Vector3.zero;

    CalculateMinMax();
    ValidatePosition();
  }

  void Update() {
    if (sliding) {
      UpdateBtnPosition();
    }
  }

  private void UpdateBtnPosition() {
    transform.position = CalculateNewPos();
    ValidatePosition();
  }

  private Vector3 CalculateNewPos() {
    Vector2 currentPos = Vector2.zero;

    if(sliding) {
      // While sliding, the point advances from the last one by the release velocity, which is
      // lerped toward zero by a growing factor each frame until SLIDE_DECAY_TIME seconds end the
      // slide.
      currentPos = previousPos + (slideVelocity * Time.deltaTime);

      slideDecayTimer += Time.deltaTime;
      if (slideDecayTimer < SLIDE_DECAY_TIME) {
        slideVelocity = Vector2.Lerp(slideVelocity, Vector2.zero, slideDecayTimer / SLIDE_DECAY_TIME);
      } else {
        sliding = false;
      }
    } else {
      // While dragging, velocity is measured in screen pixels per second from consecutive touch
      // positions; the check skips frames where no time has passed, avoiding a division by zero.
      currentPos = uiItem.Touch.position;

      if (Time.deltaTime > 0) {
        slideVelocity = (currentPos - previousPos) / Time.deltaTime;
      }
    }    

    previousPos = currentPos;

    Camera camera = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);

    // The screen point is converted at the item's distance from the camera so it lands on the
    // item's plane, then z is reset to the current z.
    var myNewPos = camera.ScreenToWorldPoint(new Vector3(currentPos.x, currentPos.y, base.transform.position.z - camera.transform.position.z));
    myNewPos.z = base.transform.position.z;

    // Adding the press-time offset keeps the grabbed point under the finger.
    myNewPos += this.offset;

    return myNewPos;
  }

  /// <summary>
  /// Call this method to move UDDragItem via force (in effect, overriding UDITem input)
  /// </summary>
  public void Move(Vector3 change) {
    this.transform.position = this.transform.position + change;
    this.ValidatePosition();
  }

  public void ValidatePosition() {
    Vector3 pos = base.transform.localPosition;

    if (pos.x < minPos.x) {
      pos.x = minPos.x;
    }

    if (pos.x > maxPos.x) {
      pos.x = maxPos.x;
    }

    if (pos.y < minPos.y) {
      pos.y = minPos.y;
    }

    if (pos.y > maxPos.y) {
      pos.y = maxPos.y;
    }

    base.transform.localPosition = pos;
  }

  void OnEnable() {
    uiItem = GetComponent<tk2dUIItem>();

    uiItem.OnUp += OnUp;
    uiItem.OnDown += OnDown;
  }

  void OnDisable() {
    uiItem.OnUp -= OnUp;
    uiItem.OnDown -= OnDown;

    // The manager is checked through Instance__NoCreate before unsubscribing from Instance.
    if (isBtnActive) {
      if (tk2dUIManager.Instance__NoCreate != null) {
        tk2dUIManager.Instance.OnInputUpdate -= this.UpdateBtnPosition;
      }
      isBtnActive = false;
    }
  }

  void OnUp() {
    if(isBtnActive) {
      tk2dUIManager.Instance.OnInputUpdate -= this.UpdateBtnPosition;
    }

    // Release starts the slide with the last measured velocity and restarts the decay timer.
    sliding = true;
    slideDecayTimer = 0;
    isBtnActive = false;
  }

  void OnDown() {
    // isBtnActive keeps UpdateBtnPosition from being added to OnInputUpdate twice.
    if (isBtnActive == false) {
      tk2dUIManager.Instance.OnInputUpdate += this.UpdateBtnPosition;
    }

    sliding = false;
    isBtnActive = true;
    // offset is cleared first so CalculateNewPos returns the raw touch position; its difference
    // from the current position becomes the drag offset.
    offset = Vector3.zero;
    var newPos = CalculateNewPos();
    this.offset = base.transform.position - newPos;
  }
}
