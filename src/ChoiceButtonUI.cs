/*
 * A choice button that slides its panel in from the left and runs a stored action when triggered.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

namespace Dialogue
{
    public class ChoiceButtonUI : MonoBehaviour
    {
        [SerializeField] public TextMeshProUGUI keyTMP;
        public Transform panel;
        public UnityAction choiceAction;
        /// <summary>
        /// Static, so one delay is shared by every button.
        /// </summary>
        public static float entryDelay = 0.2f;
        private Tween _tween;

        public void AnimateEntry()
        {
            // The panel starts 100 units left and reaches its origin in 0.4 seconds after
            // entryDelay. SetLink ties the tween's lifetime to this object.
            panel.localPosition = new Vector2(-100f, 0f);
            _tween = panel.DOLocalMove(new Vector2(0f, 0f), .4f, false).SetDelay(ChoiceButtonUI.entryDelay).SetLink(gameObject);
        }
        
        public void SetChoiceAction(UnityAction action) => choiceAction = action;
        public void TriggerChoice()                     => choiceAction?.Invoke();

        private void OnDestroy()
        {
            _tween.Kill();
        }
    }
}
