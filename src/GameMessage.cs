/*
 * Shows a text message as a coroutine with an Animator intro, an optional wait and an outro.
 * ShowMessage raises OnMessageStart, sets and commits the text, then starts _ShowMessage.
 * _ShowMessage triggers Intro and polls the normalized time of layer 0 at each fixed-update step
 * until one full length of the state has passed. If the message has a wait condition, it runs as a
 * nested coroutine and Outro then plays the same way. OnMessageEnd fires at the end in both cases.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameMessage : MonoBehaviour
{
  public tk2dTextMesh TextMeshInstance;
  public Animator AnimatorInstance;
  public float TextShownTime;
  public Action OnMessageStart;
  public Action OnMessageEnd;

  private void Start()
  {
  }

  private IEnumerator _ShowMessage(IEnumerator waitCondition)
  {
    this.AnimatorInstance.SetTrigger("Intro");
    // Update(0) makes the animator process the trigger now rather than on its next regular update.
    this.AnimatorInstance.Update(0.0f);
    yield return new WaitForFixedUpdate();
    float start = this.AnimatorInstance.GetCurrentAnimatorStateInfo(0).normalizedTime;
    // Both reads happen in the same step, so diff starts at 0 and the loop runs at least once. For
    // example, a start of 0.2 ends the wait once normalizedTime reaches 1.2.
    float diff = this.AnimatorInstance.GetCurrentAnimatorStateInfo(0).normalizedTime - start;
    while (diff < 1.0)
    {
      diff = this.AnimatorInstance.GetCurrentAnimatorStateInfo(0).normalizedTime - start;
      yield return new WaitForFixedUpdate();
    }
    // Without a wait condition, no Outro plays, and OnMessageEnd fires right after the intro.
    if (waitCondition != null)
    {
      // Yielding the nested coroutine pauses here until the wait condition finishes.
      yield return this.StartCoroutine(waitCondition);
      this.AnimatorInstance.SetTrigger("Outro");
      this.AnimatorInstance.Update(0.0f);
      yield return new WaitForFixedUpdate();
      start = this.AnimatorInstance.GetCurrentAnimatorStateInfo(0).normalizedTime;
      diff = this.AnimatorInstance.GetCurrentAnimatorStateInfo(0).normalizedTime - start;
      while (diff < 1.0)
      {
        diff = this.AnimatorInstance.GetCurrentAnimatorStateInfo(0).normalizedTime - start;
        yield return new WaitForFixedUpdate();
      }
    }
    if (this.OnMessageEnd != null)
      this.OnMessageEnd();
  }

  public Coroutine ShowMessage(MessagePump.Message message)
  {
    if (this.OnMessageStart != null)
      this.OnMessageStart();
    this.TextMeshInstance.text = message.Text;
    this.TextMeshInstance.Commit();
    // Returns the Coroutine so callers can yield on it and wait for the whole sequence.
    return this.StartCoroutine(this._ShowMessage(message.WaitCondition));
  }
}
