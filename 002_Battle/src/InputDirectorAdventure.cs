/*
 * Turns touches on the adventure map into messages sent to objects, and two-finger pinches into
 * zoom of the main camera. Each frame, Update does nothing while the static InputAllow is false.
 * One touch goes to OneTouchAction, which raycasts from the touch's world point and sends
 * NyOnMouse* messages to the object touched when the gesture started. Two touches change the
 * camera's orthographicSize within the zoom limits. Single touches outside the horizontal band
 * worked out in Start from the camera viewport are ignored.
 */
using UnityEngine;

/// <summary>
/// アドベンチャーの入力担当管理クラス
/// タッチ入力情報をオブジェクトに送信する
/// </summary>
public class InputDirectorAdventure : MonoBehaviour{
	// ステージに存在している全てのColliderがアクションの対象になる

	public float fMinZoomSize = 1.0f;
	public float fMaxZoomSize = 2.1f;
	/// <summary>
	/// Set when a gesture starts and cleared on Ended; every message in the gesture goes to this
	/// object even if the finger moves over other colliders.
	/// </summary>
	private GameObject goTouchedObject = null;	// タッチ中のオブジェクト情報
	/// <summary>
	/// Pixel distance between the two fingers as of the last frame.
	/// </summary>
	private float fDistance;		// ２点タッチの知頭距離
    public static bool boTwoTouchEnable = true;
	/// <summary>
	/// Set after a pinch so that the next single-touch frame is handled like a new touch start.
	/// </summary>
	private bool boTwoTouch = false;// 2点タッチ対応表示が有効かどうか
	//============================
	// タッチ可能帯設定用
	//============================
	public static bool InputAllow = true;
	private int iInputLeftEnd;		// X軸左端
	private int iInputRightEnd;		// X軸右端
	public bool boIsInput = false;	// アクション中かどうか

	void Start(){
		Rect rect = Camera.main.rect;
		// For example, a 1000-pixel-wide screen with viewport x = 0.1 gives a left edge of 100 and
		// a right edge of 900; the band is symmetric around the centre.
		this.iInputLeftEnd = (int)( Screen.width * rect.x );
		this.iInputRightEnd = Screen.width - iInputLeftEnd;
	}

	void Update() {
		if(!InputAllow){
			return;
		}

		Touch[] touches = Input.touches;
		if(touches.Length == 1){
			this.OneTouchAction(touches[0].position, touches[0].phase);
		//============================
		// ２点タッチ拡大縮小
		//============================
		// Two-finger pinch: the distance change since the last frame scales the orthographic size,
		// clamped between the min and max zoom sizes.
		}else if (Input.touchCount == 2) {
			this.boIsInput = false;
			// タッチ開始直後
			if (Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began) {
				this.fDistance = (Input.touches[0].position - Input.touches[1].position).magnitude;
			}
			
			// 距離を差分
			float def = (Input.touches[0].position-Input.touches[1].position).magnitude-this.fDistance;
			
			// 動作範囲を一定にする。
			if( Mathf.Abs(def) > 1f ){
				// Changes of one pixel or less are ignored, so small finger jitter does not zoom.
				if( def > 1f ){
					if( Camera.main.orthographicSize-def*Time.deltaTime >= fMinZoomSize ){
						Camera.main.orthographicSize-=def*Time.deltaTime;
					}else{
						Camera.main.orthographicSize = fMinZoomSize;
					}
				}else if( def < -1f ){
					if( Camera.main.orthographicSize-def*Time.deltaTime <= fMaxZoomSize ){
						Camera.main.orthographicSize-=def*Time.deltaTime;
					}else{
						Camera.main.orthographicSize = fMaxZoomSize;
					}
				}
				float size = Camera.main.orthographicSize;
				// The camera's scale is kept equal to the new size on all three axes.
				Camera.main.transform.localScale = new Vector3( size , size ,size);
			}
			// 次の差分を計測するために距離を記録
			fDistance = (Input.touches[0].position-Input.touches[1].position).magnitude;
			this.boTwoTouch = true;

		}else{
			this.boIsInput = false;
		}
    }
	//================================================
	// ワンタッチアクション
	//================================================
	private void OneTouchAction(Vector2 pos , TouchPhase tp){
		this.boIsInput = true;

		// 可動範囲内か外かで処理を分岐
		if(this.IsInsideTouchArea((int)pos.x)){
			// 可動範囲
			Vector3 screenPos = pos;
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
			RaycastHit hit;
			// The ray starts at the touch's world point and points mostly along +z with a slight
			// downward tilt; the raycast below stops after 100 units.
			Ray ray = new Ray(worldPos, new Vector3(0.0f, -1.0f, 100.0f));

			// 送信メッセージ
			string msg = this.GetTouchEventName(tp);

			// レイキャストの先にオブジェクトがあるかないか
			if (Physics.Raycast(ray, out hit, 100) && this.EventHitObject(hit.transform)) {
				// On Began, or on the first single-touch frame after a pinch, the hit object
				// becomes the gesture's target and receives NyOnMouseDown whatever the actual
				// phase is.
				if (tp == TouchPhase.Began || this.boTwoTouch) {
					this.goTouchedObject = hit.transform.gameObject;
					msg = "NyOnMouseDown";	// タッチ開始時は動作させない
					boTwoTouch = false;
				}

				if(!this.CheckTutorial(tp)){
					return;
				}
				// タッチしているオブジェクトがある時
				if(null != this.goTouchedObject){
					// On Ended, MapCollider and Drag receive the hit point as an argument; a
					// NyOnMouseUp over a Drag object is not sent in other cases; all other
					// messages are sent without an argument.
					if (tp == TouchPhase.Ended && (this.goTouchedObject.name == "MapCollider" || this.goTouchedObject.name == "Drag")) {
						this.goTouchedObject.SendMessage(msg, hit.point, SendMessageOptions.DontRequireReceiver);
					}else if (hit.transform.name == "Drag" && msg == "NyOnMouseUp") {
						// Drag上でUp時には送信しない
					}else{
						this.goTouchedObject.SendMessage(msg, SendMessageOptions.DontRequireReceiver);
					}
					// The target is released only on Ended, so a touch that ends another way keeps
					// it until the next Began or the first touch after a pinch.
					if(tp == TouchPhase.Ended){
						this.goTouchedObject = null;
					}
				}
			}
		}
	}

    /// <summary>
    /// タッチが許可されているかどうかを判定する
    /// </summary>
    private bool CheckTutorial(TouchPhase tp)
    {
        // Returns true in every case, so OneTouchAction never stops here.
        return true;
    }

    /// <summary>
    /// 許可されたオブジェクトかどうかを判定する
    /// </summary>
    private bool ObjectTutorialCheck(TouchPhase tp, GameObject accept)
    {
        // Returns true for any input.
        return true;
    }

	//! 入力イベントから、SendMessage の第一パラメータを返却する。
	/*! @param[in] phase 入力イベント */
	private string GetTouchEventName(TouchPhase phase) {
		switch(phase) {
			case TouchPhase.Began:
				return "NyOnMouseDown";
			case TouchPhase.Stationary:{
					// The Unity object's bool conversion is used, so an empty name is returned
					// whenever a selected object exists.
					if (ObjectCollider.goSelectedObject) {	// すでにオブジェクトが選択されていた場合送信しない
						return string.Empty;
					} else {
						return "NyOnMouseDrag";	// ドラッグイベントを送信(ドラッグ開始)
					}
				}
			case TouchPhase.Moved:
				return "NyOnMouseDrag"; // ドラッグイベントを送信(ドラッグ中)
			case TouchPhase.Ended:
				return "NyOnMouseUp";
			default:
				return string.Empty;
		}
	}

	//! オブジェクトにヒットした時処理
	//! 当たったオブジェクトの名称、レイヤーで指定する
	private bool EventHitObject(Transform layObject) {
		// A hit counts if the object is named Collider or MapCollider, or sits on layer 12.
		return (layObject.name == "Collider" || layObject.name == "MapCollider" || layObject.gameObject.layer == 12);
	}

	private bool IsInsideTouchArea(int xPosition) {
		// Strict comparisons, so a touch exactly on either edge is outside the band.
		return (this.iInputLeftEnd < xPosition) && (xPosition < this.iInputRightEnd);
	}
}
