/*
 * Moves a Rigidbody2D toward the last clicked world point at a constant speed and ignores clicks
 * over UI. The target starts at the origin, so the body heads there until the first click.
 */
using UnityEngine;

public class MoveCtrl : MonoBehaviour {

	Rigidbody2D myRigidbody2d;

    private float _moveSpeed = 3f;

	Vector3 myTargetPosition;
	UnityEngine.EventSystems.EventSystem myEventSystem;

    void Start () {
		myRigidbody2d = GetComponent<Rigidbody2D>();
        myEventSystem = UnityEngine.EventSystems.EventSystem.current;
    }
	
	void Update () {
		//マウスが押された時
		//マウスのスクリーン座標をワールド座標に変換。
		if (Input.GetMouseButtonDown(0)) {
            // Uses the first touch's finger id while touching, and otherwise -1 for the mouse
            // pointer.
            if (!myEventSystem.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1)) {
                myTargetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }

        // The comparison is in 2D and ignores z, so the camera-depth z of the clicked point does
        // not stop the body from arriving.
        if (Vector2.Distance(transform.position, myTargetPosition) >= 0.1f) {
            myRigidbody2d.velocity = ((Vector2)(myTargetPosition - transform.position)).normalized * _moveSpeed;//速度変更
                            
        }
		else {
            myRigidbody2d.velocity = Vector2.zero;
        }
		
	}
}
