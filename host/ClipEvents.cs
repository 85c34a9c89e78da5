// Stands in for Unity's animation events and the physics trigger contacts of a fighter (host runs only; the tests
// fire them by hand): when the fighter's Animator enters a clip, that clip's events are sent to the scripts on the
// fighter's root at their times within the stand-in's clip length (0.5 s, in scaled time, so hit-stop holds them),
// and a punch's fist touches the other fighter's body between CanTriggerStart and CanTriggerEnd.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class ClipEvents : MonoBehaviour
{
    public Collider foe;
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    Animator anim;
    string clip;
    float at;
    int next;
    (float time, Action fire)[] events;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    // A clip seen again after its length was played anew; the knock-down clip holds while "Dead" is set.
    void Update()
    {
        string now = anim.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        if (now != clip || now != "Dead" && at >= 0.5f)
        {
            (clip, at, next) = (now, 0, 0);
            events = Events(now);
        }
        at += Time.deltaTime;
        while (next < events.Length && events[next].time <= at) events[next++].fire();
    }

    (float, Action)[] Events(string name)
    {
        if (Enum.TryParse(name == "R_Straight" ? "R_Jab" : name, out HitType t))
        {
            int side = t >= HitType.R_Hook ? 0 : 1;
            var fist = GetComponentsInChildren<HitTrigger>()[1 - side];
            return new (float, Action)[]
            {
                (0.1f, () => Send("FireStart", side)), (0.15f, () => Send("HitEvent", (int)t)),
                (0.2f, () => Send("CanTriggerStart", (int)t)),
                (0.25f, () => typeof(HitTrigger).GetMethod("OnTriggerEnter", Any).Invoke(fist, new object[] { foe })),
                (0.3f, () => Send("CanTriggerEnd")), (0.35f, () => Send("FireEnd", side)), (0.4f, () => Send("CantHitEnd")),
            };
        }
        switch (name)
        {
            case "Knocked_Left": case "Knocked_Rgitht": case "Knocked_Back": return At(0.25f, "BeHitEvent");
            case "Knocked_Def_L": case "Knocked_Def_R": return At(0.25f, "DefenceBeHitEvent");
            case "LSway": case "RSway": return new (float, Action)[] { (0.05f, () => Send("SwayBegin")), (0.4f, () => Send("SwayEnd")) };
            case "Dead": return At(0.4f, "KnockedDownEvent");
            case "ToIdle": return At(0.4f, "ReStandEvent");
            default: return new (float, Action)[0];
        }
    }

    (float, Action)[] At(float time, string name) => new (float, Action)[] { (time, () => Send(name)) };

    // As Unity sends an animation event: to each script on the Animator's object that has a method of that name.
    void Send(string name, params object[] args)
    {
        foreach (var b in GetComponentsInChildren<MonoBehaviour>().Where(b => b.gameObject == gameObject))
            b.GetType().GetMethod(name, Any)?.Invoke(b, args);
    }
}
