using UnityEngine;

/// <summary>
/// The store's first-visit hint: shown and played at each step, hidden when the level map opens.
/// </summary>
public class DynamicAnimationController : MonoBehaviour
{
    [SerializeField]
    [Header("Store Hint")]
    private TweenAlpha _hintTween;

    public void OnPlayTween(Vector3 _position)
    {
        _hintTween.transform.localPosition = _position;
        _hintTween.gameObject.SetActive(true);
        _hintTween.ResetToBeginning();
        _hintTween.PlayForward();
    }

    public void animationCompleted()
    {
        _hintTween.gameObject.SetActive(false);
    }
}
