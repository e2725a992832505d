// Small working replacement for LeanTween (outside code): moveLocal and scale move a value from where
// it is to the target over scaled time with the chosen ease, then run the completion action.
using System;
using System.Collections;
using UnityEngine;

public enum LeanTweenType { linear, easeInSine }

public class LTDescr
{
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var from = gameObject.transform.localPosition;
        return Run(time, k => gameObject.transform.localPosition = from + (to - from) * k);
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        var from = rectTransform.localScale;
        return Run(time, k => rectTransform.localScale = from + (to - from) * k);
    }

    static LTDescr Run(float time, Action<float> set)
    {
        var tween = new LTDescr();
        Engine.StartCoroutine(null, Tween(tween, time, set));
        return tween;
    }

    static IEnumerator Tween(LTDescr tween, float time, Action<float> set)
    {
        for (float t = 0; t < time;)
        {
            yield return null;
            t += Time.deltaTime;
            float k = Math.Min(t / time, 1);
            set(tween.ease == LeanTweenType.easeInSine ? 1 - (float)Math.Cos(k * Math.PI / 2) : k);
        }
        tween.onComplete?.Invoke();
    }
}
