/*
 * Stretches this object's renderer across the tk2d camera's screen width, rechecking on each
 * FastUpdate tick and resizing only when the extents change.
 */
using UnityEngine;

public class BGStretch : MonoBehaviour {
	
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
		
		// Reset first so the bounds below are measured at unit scale.
		transform.localScale = Vector3.one;
		
		if(tk2dCamera.Instance != null){
			Rect r = tk2dCamera.Instance.ScreenExtents;
			Bounds bounds = GetComponent<Renderer>().bounds;
			
			// Extents width 20 over bounds extents.x 2 gives 20/2/2 = 5, so a 4-unit-wide sprite
			// spans 20.
			float w = r.width/bounds.extents.x/2f;
			float h = 20f/bounds.extents.y;
			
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
