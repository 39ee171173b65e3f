// Stand-in for Valheim's game code: the members that the plug-in calls, and no game logic.
// It is one machine, which owns every object that it makes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Tameable : MonoBehaviour
{
    public float m_fedDuration;
    public float m_tamingTime;

    // The game's taming tick, which its timer calls.
    private void TamingUpdate()
    {
    }

    private void Tame()
    {
        GetComponent<Character>().SetTamed(true);
    }
}

public class Character : MonoBehaviour
{
    private bool _tamed;

    public bool IsTamed() => _tamed;

    public void SetTamed(bool tamed) => _tamed = tamed;
}

public class ZNetView : MonoBehaviour
{
    private readonly ZDO _zdo = new ZDO();

    public bool IsValid() => _zdo != null;

    public bool IsOwner() => true;

    public ZDO GetZDO() => _zdo;
}

// An object's network data: a plain store by key.
public class ZDO
{
    private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

    public long GetLong(string name, long defaultValue) =>
        _values.TryGetValue(name, out var value) ? (long)value : defaultValue;

    public float GetFloat(string name, float defaultValue) =>
        _values.TryGetValue(name, out var value) ? (float)value : defaultValue;

    public void Set(string name, long value) => _values[name] = value;

    public void Set(string name, float value) => _values[name] = value;
}

public static class ZDOVars
{
    public const string s_tameLastFeeding = "TameLastFeeding";
    public const string s_tameTimeLeft = "TameTimeLeft";
}

public class ZNet
{
    public static ZNet instance;

    // The network time, which the host sets.
    public DateTime m_time;

    public DateTime GetTime() => m_time;
}
