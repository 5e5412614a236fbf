/*
 * Destroys its GameObject once the UITweener on the same object finishes; nothing here starts the
 * tween, so it must play by itself.
 */
using UnityEngine;
namespace Battle
{
    public class BattleAttackCounter : MonoBehaviour
    {
        private void Start()
        {
            var tween = GetComponent<UITweener> ();
            EventDelegate.Set (tween.onFinished, new EventDelegate.Callback (onFinishTween));
        }

        private void onFinishTween()
        {
            Destroy (this.gameObject);
        }
    }
}
