/*
 * While its animator state plays, it holds the animated object at height -13.5 on every state
 * update and leaves x and z unchanged. The transform is cached when the state is entered.
 */
using UnityEngine;

public class FielderPickUpBehaviour : StateMachineBehaviour
{
    Transform trans ;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        trans = animator.gameObject.transform;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Vector3 pos = trans.position;
        pos.y = -13.5f;
        trans.position = pos;
    }
}
