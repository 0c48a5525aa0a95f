// Stand-in for the iTween animation plug-in: not its code. A tween sets its end value at once, then
// sends "oncomplete" to "oncompletetarget" (the tweened object when none is given).
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { easeOutBounce, easeInOutExpo }

    public enum LoopType { pingPong }

    /// <summary>
    /// Names and values in turn; the names are read without regard to case.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// "position" or "x", "y", "z"; "islocal" moves in the parent's space.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args["islocal"] is bool b && b;
        Vector3 p = args["position"] is Vector3 position ? position : local ? target.transform.localPosition : target.transform.position;
        p = Axes(args, p);
        if (local)
            target.transform.localPosition = p;
        else
            target.transform.position = p;
        Complete(target, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        target.transform.localScale = Axes(args, target.transform.localScale);
        Complete(target, args);
    }

    static Vector3 Axes(Hashtable args, Vector3 v)
    {
        if (args.ContainsKey("x"))
            v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y"))
            v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z"))
            v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    static void Complete(GameObject target, Hashtable args)
    {
        if (args["oncomplete"] is string method)
            ((args["oncompletetarget"] as GameObject) ?? target).SendMessage(method);
    }
}
