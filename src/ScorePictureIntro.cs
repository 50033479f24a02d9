/*
 * Animates the score picture's intro over Time seconds. A flash sprite fades along FlashCurve
 * while the picture rotates and shrinks along RotationCurve. On completion it hides the flash and
 * snaps rotation and scale to their end values.
 */
using UnityEngine;

public class ScorePictureIntro : MonoBehaviour
{

  public tk2dSlicedSprite FlashEffect;
  public AnimationCurve FlashCurve;
  public AnimationCurve RotationCurve;
  public float StartAngle;
  public float Time = 1.0f;
  public float StartSize = 2.0f;
  private float EndSize = 1.5f;

  void Start()
  {
    InterpolationHelper.StartInterpolation(this, Time, onUpdate, done);
  }

  void onUpdate(float t)
  {
    float flash = FlashCurve.Evaluate(t);
    float rotate = RotationCurve.Evaluate(t) * StartAngle;
    // Size follows the inverse of the rotation curve: a curve value of 1 gives StartSize and 0
    // gives EndSize, 1.5.
    float size = Mathf.Lerp(StartSize, EndSize, 1.0f - RotationCurve.Evaluate(t));
    FlashEffect.color = new Color(1, 1, 1, flash);
    transform.rotation = Quaternion.Euler(0,0,rotate);
    transform.localScale = new Vector3(size, size, size);
  }

  void done()
  {
    FlashEffect.gameObject.SetActive(false);
    transform.localRotation = Quaternion.identity;
    transform.localScale = new Vector3(EndSize, EndSize, EndSize);
  }
}
