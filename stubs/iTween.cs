// Stands in for iTween, the outside tweening script: MoveTo in both forms moves the object to the
// place given, evenly over the time given (1 second unless given), frame by frame, in local space
// where islocal is true.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    Vector3 from, to;
    float time, elapsed;
    bool islocal;

    public static void MoveTo(GameObject target, Vector3 position, float time) =>
        MoveTo(target, new Hashtable { { "x", position.x }, { "y", position.y }, { "z", position.z }, { "time", time } });

    /// <summary>Keys x, y, z (each left as it is where absent), time and islocal.</summary>
    public static void MoveTo(GameObject target, Hashtable args) {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.islocal = args["islocal"] is true;
        tween.from = tween.islocal ? target.transform.localPosition : target.transform.position;
        tween.to = new Vector3(Get(args, "x", tween.from.x), Get(args, "y", tween.from.y), Get(args, "z", tween.from.z));
        tween.time = Get(args, "time", 1);
        tween.elapsed = 0;
    }

    static float Get(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    public virtual void Update() {
        elapsed += Time.deltaTime;
        Vector3 place = Vector3.Lerp(from, to, time > 0 ? elapsed / time : 1);
        if (islocal) transform.localPosition = place;
        else transform.position = place;
        if (elapsed >= time) gameObject.components.Remove(this);
    }
}
