/*
 * Guides the player through a steering move in two phases. Each DirectionData segment is first
 * simulated within one frame on a fake leaf with fixed timesteps, dropping Dots along the
 * predicted path. After half a second the fake leaf replays the path, advancing a step only while
 * the real leaf's heading is within 10.5 degrees, and the real leaf is snapped onto it. Requests
 * come from the FlyingTeacher events matching the first segment's direction, and subclasses add
 * the segments in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TutorialDirection : Tutorial {

	public FlyingTeacher FlyingTeacherInstance;

	public LeafController LeafControllerInstance;
	public Leaf LeafInstance;

	public FakeLeaf FakeLeafInstance;
	public FakeLeafController FakeLeafController;

	public GameObject[] Dots;
	public GameObject Up;
	public GameObject Down;

	public float SpawnTime = 0.1f;

	protected enum Direction {Up,Down}

	/// <summary>
	/// Length is seconds of simulated time, summed against fixedDeltaTime steps.
	/// </summary>
	protected struct DirectionData{
		public float Length;
		public Direction StoredDirection;
		public DirectionData(float length,Direction dir){
			Length = length;
			StoredDirection = dir;
		}
	}
	protected List<DirectionData> DirectionDataList = new List<DirectionData>(); 

	protected override void Awake(){
		FlyingTeacherInstance.OnRequestDiveStart += OnRequestDiveStart;
		FlyingTeacherInstance.OnRequestSurfaceStart += OnRequestSurfaceStart;

		FlyingTeacherInstance.OnRequestDiveEnd += OnRequestDiveEnd;
		FlyingTeacherInstance.OnRequestSurfaceEnd += OnRequestSurfaceEnd;

		base.Awake();
	}

	protected virtual IEnumerator _DoTutorial(){
		if(OnTutorialStart != null)OnTutorialStart(this);
		// Busy stays true for the whole coroutine, so the request-end handlers below cannot
		// withdraw the request while it runs.
		Busy = true;
		yield return StartCoroutine(_DoDirectionTutorial());
		Ran = true;
		Busy = false;
		if(OnTutorialEnd != null)OnTutorialEnd(this);
		

	}

	protected override void DoTutorial(){
		StartCoroutine(_DoTutorial());
	}

	IEnumerator _DoDirectionTutorial(){
		if(!Kill){
			// Disabling the real leaf stops its own updates until the cleanup at Done re-enables
			// it.
			LeafInstance.enabled = false;
            FakeLeafInstance.transform.position = LeafInstance.transform.position;
            FakeLeafInstance.transform.rotation = LeafInstance.transform.rotation;

            FakeLeafInstance.Speed = LeafInstance.Speed;
            FakeLeafInstance.GravitySpeed = LeafInstance.GravitySpeed;
            FakeLeafInstance.Velocity = LeafInstance.Velocity;

			// predictionTimeSum is the cumulative end time of each segment, while spotTime keeps
			// running across segments.
			float predictionTimeSum = 0;

			float spotTime = 0;

            float spawnTimer = 0;

            var spawnCount = 0;

			
			
			for(int i=0;i<DirectionDataList.Count;i++){

                predictionTimeSum += DirectionDataList[i].Length;
				float direction = -1;

                DirectionData data = DirectionDataList[i];
                if (data.StoredDirection == Direction.Up) {
                    direction = 1;
				}

				FakeLeafController.Reset(direction);

                int counter = 0;

				// There is no yield inside this loop, so the whole prediction runs within one
				// frame; with fixedDeltaTime 0.02, a 0.75-second segment takes about 38 steps.
				while (spotTime < predictionTimeSum){

					spotTime += Time.fixedDeltaTime;
                    spawnTimer += Time.fixedDeltaTime;

					FakeLeafController.ForceUpdate();
					FakeLeafInstance.ForceFixedUpdate();

                    // A dot appears about every SpawnTime of simulated time, so about 7 for a
                    // 0.75-second segment with SpawnTime 0.1, until Dots runs out.
                    if (spawnTimer > SpawnTime) {
                        spawnTimer -= SpawnTime;
                        if (spawnCount < Dots.Length){
                            var dot = Dots[spawnCount];
                            dot.SetActive(true);
                            dot.transform.position = FakeLeafController.transform.position;
                            dot.transform.rotation = FakeLeafController.transform.rotation;
                            dot.GetComponent<Dot>().Spawn(spotTime);
                            counter++;
                            // counter restarts at 0 for each segment, so dots cycle through sprite
                            // suffixes 2, 3, 1.
                            counter %= 3;
							dot.GetComponent<tk2dSprite>().SetSprite("SilverLeaf-Bat-hd" + (counter+1));

                            spawnCount++;
                        }
                    }

				}
			}

			yield return new WaitForSeconds(0.5f);
		}
		if(!Kill){

			float predictionTimeSum = 0;

			float time = 0;

			Color onColor = new Color(1,1,1,0.5f);
			Color offColor = new Color(1,1,1,0.25f);

			// The fake leaf is reset to the real leaf's state so the replay starts from the same
			// state as the prediction.
			FakeLeafInstance.transform.position = LeafInstance.transform.position;
			FakeLeafInstance.transform.rotation = LeafInstance.transform.rotation;

			FakeLeafInstance.Speed = LeafInstance.Speed;
			FakeLeafInstance.GravitySpeed = LeafInstance.GravitySpeed;
			FakeLeafInstance.Velocity = LeafInstance.Velocity;

			// The leaf controller is re-enabled while the real leaf itself stays disabled.
			LeafControllerInstance.enabled = true;

			float touchTimer = 0;

			for(int i=0;i<DirectionDataList.Count;i++){

				predictionTimeSum += DirectionDataList[i].Length;
				float direction = -1;

				if(DirectionDataList[i].StoredDirection == Direction.Up){
					direction = 1;
				}

				FakeLeafController.Reset(direction);
						
				while (time < predictionTimeSum){

					yield return new WaitForFixedUpdate();

					// A skip or kill jumps straight to the cleanup at Done.
					if(Kill){
						goto Done;
					}

					// These dot products give the upward part of each leaf's heading, its right
					// vector.
					float fakeLeafRise = Vector3.Dot(Vector3.up,FakeLeafInstance.transform.right);

					float leafRise = Vector3.Dot(Vector3.up,LeafInstance.transform.right);

					float angle = Vector3.Angle(FakeLeafInstance.transform.right,LeafInstance.transform.right);

					// Aligned: the real leaf takes the fake's motion state and position, and only
					// then does the fake advance one step and the replay clock move on.
					if(angle < 10.5f){
						touchTimer = 0;

						Up.SetActive(false);
						Down.SetActive(false);

						Vector3 targetPos = FakeLeafInstance.transform.position;

						Quaternion targetRot = FakeLeafInstance.transform.rotation;

						LeafInstance.Speed = FakeLeafInstance.Speed ;
						LeafInstance.GravitySpeed = FakeLeafInstance.GravitySpeed;
						LeafInstance.Velocity = FakeLeafInstance.Velocity ;

						LeafInstance.transform.position = targetPos;

						FakeLeafController.ForceUpdate();
						FakeLeafInstance.ForceFixedUpdate();
						time += Time.fixedDeltaTime;

					}else{

						// Misaligned: the fake waits. After more than a second off course, the Up
						// or Down hint toward the fake's heading appears, and it stays until the
						// leaf realigns, because touchTimer resets only there.
						if(leafRise < fakeLeafRise){
							touchTimer += Time.fixedDeltaTime;
							if(touchTimer > 1f){
								Up.SetActive(true);
								Down.SetActive(false);
							}

							
						}
						if(leafRise > fakeLeafRise){
							touchTimer+= Time.fixedDeltaTime;
							if(touchTimer > 1f){
								Down.SetActive(true);
								Up.SetActive(false);
							}
							
						}
					}
					
				}
			}
		}

		Done:
		Up.SetActive(false);
		Down.SetActive(false);
        LeafControllerInstance.enabled = true;
		LeafInstance.enabled = true;

		// Cleanup also runs when Kill was already set, since both phases are skipped then.
		for(int i=0;i<Dots.Length;i++){
			Dots[i].SetActive(false);
        }
		
	}

	void OnRequestSurfaceStart(){
        if (DirectionDataList.Count > 0) {
            if (DirectionDataList[0].StoredDirection == Direction.Up) {
                RequestTutorial();
			}
		}
	}

	void OnRequestDiveStart(){
		if(DirectionDataList.Count > 0){
			if(DirectionDataList[0].StoredDirection == Direction.Down){
				RequestTutorial();
			}
		}
	}

	void OnRequestDiveEnd(){
        if (DirectionDataList.Count > 0){
			// A pending request that has not started is withdrawn when its dive window ends, so
			// the parent's end event will not run it later.
			if(DirectionDataList[0].StoredDirection == Direction.Down && Request && !Busy){
				Request = false;
			}
        }
	}

	void OnRequestSurfaceEnd(){
		if(DirectionDataList.Count > 0){
			if(DirectionDataList[0].StoredDirection == Direction.Up && Request && !Busy){
				Request = false;
			}
		}
	}

	protected override void OnTutorialReset(){
		base.OnTutorialReset();
	}
}
