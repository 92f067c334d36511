// Stand-in for iTween (by Bob Berkebile): only ValueTo and Hash, as src/RandomNumbers.cs calls them, on the
// DOTween stand-in's driver.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public static class iTween
{
    public enum EaseType { easeInSine = (int)Ease.InSine }

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[args[i]] = args[i + 1];
        return h;
    }

    // Sends the eased float from "from" to "to" over "time" seconds to the "onupdate" method of "onupdatetarget".
    public static void ValueTo(GameObject target, Hashtable args)
    {
        var receiver = args["onupdatetarget"] as GameObject ?? target;
        var method = (string)args["onupdate"];
        var t = DOTween.To(() => Convert.ToSingle(args["from"]), v => receiver.SendMessage(method, v),
            Convert.ToSingle(args["to"]), Convert.ToSingle(args["time"]));
        t.SetEase(args["easetype"] is EaseType e ? (Ease)e : Ease.Linear);
        t.id = DOTween.Foreign;
        t.target = target;
    }
}
