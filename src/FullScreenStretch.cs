/*
 * Stretches this object's renderer to fill the tk2d camera's screen extents on both axes,
 * rechecking on each FastUpdate tick and resizing only when the extents change; enable and disable
 * toggle the tick subscription.
 */
using UnityEngine;

public class FullScreenStretch : MonoBehaviour {

	Rect oldSize;

	FastUpdate.Interpolation _Index;

	void Awake () {
		Resize();
		if(GlobalGameObject.GGO<FastUpdate>.Exists())_Index = GlobalGameObject.GGO<FastUpdate>.Instance.Subscribe(this.FastUpdate);
	}

	void OnDestroy () {
		if(GlobalGameObject.GGO<FastUpdate>.Exists())GlobalGameObject.GGO<FastUpdate>.Instance.Unsubscribe(_Index);
	}

	void FastUpdate(){
		if(tk2dCamera.Instance != null){
			if(oldSize.width != tk2dCamera.Instance.ScreenExtents.width || oldSize.height != tk2dCamera.Instance.ScreenExtents.height){
				Resize();
			}
		}
	}

	void Resize(){

		// Reset first so the bounds below are measured at unit scale, not at the last stretch.
		transform.localScale = Vector3.one;

		if(tk2dCamera.Instance != null){
			Rect r = tk2dCamera.Instance.ScreenExtents;
			Bounds bounds = GetComponent<Renderer>().bounds;
			
			float w = r.width/bounds.extents.x/2f;
			float h = r.height/bounds.extents.y/2f;

			transform.localScale = new Vector3(w,h,1);
			oldSize = r;
		}
		
	}

	void OnEnable(){
		if(_Index != null)_Index.Enabled = true;
	}

	void OnDisable(){
		if(_Index != null)_Index.Enabled = false;
	}
}
