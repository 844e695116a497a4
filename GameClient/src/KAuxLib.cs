using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Maths, formatting and file helpers shared by the game.
/// </summary>
public static class KAuxLib
{
    /// <summary>
    /// "hh:mm:ss", e.g. 3725 gives "01:02:05".
    /// </summary>
    public static string FormatSeconds(int _seconds)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", _seconds / 3600, _seconds / 60 % 60, _seconds % 60);
    }

    public static float GetDistSq(Vector3 _a, Vector3 _b)
    {
        return (_a - _b).sqrMagnitude;
    }

    /// <summary>
    /// _v without its part along _axis, i.e. projected on the plane normal to _axis.
    /// </summary>
    public static Vector3 GetHorizontal(Vector3 _v, Vector3 _axis)
    {
        Vector3 n = _axis.normalized;
        return _v - n * Vector3.Dot(_v, n);
    }

    /// <summary>
    /// _dir turned at random: the aim point _dir away from _from moves by up to _coef per unit of
    /// distance along each axis.
    /// </summary>
    public static Vector3 GetScatterDir(Vector3 _from, Vector3 _dir, float _coef)
    {
        float r = _coef * _dir.magnitude;
        Vector3 aimPos = _from + _dir + new Vector3(Random.Range(-r, r), Random.Range(-r, r), Random.Range(-r, r));
        return aimPos - _from;
    }

    /// <summary>
    /// Elevation that sends a shot at speed _ejectSpd from _from to _target under gravity, in
    /// degrees as the x of Quaternion.Euler (negative is up); the higher of the two arcs when
    /// _highTrajectory. PositiveInfinity when the target is out of reach.
    /// </summary>
    public static float ComputeLaunchAngle(float _ejectSpd, Vector3 _from, Vector3 _target, bool _highTrajectory)
    {
        const float gravity = 9.81f;
        Vector3 d = _target - _from;
        float y = d.y;
        d.y = 0f;
        float x = d.magnitude;
        float v2 = _ejectSpd * _ejectSpd;
        float disc = v2 * v2 - gravity * (gravity * x * x + 2f * y * v2);
        if (disc < 0f)
            return float.PositiveInfinity;
        float root = (float)System.Math.Sqrt(disc);
        float angle = (float)System.Math.Atan2(_highTrajectory ? v2 + root : v2 - root, gravity * x);
        return -angle * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Cubic Hermite curve from _p0 with tangent _t0 to _p1 with tangent _t1, at _s from 0 to 1.
    /// </summary>
    public static Vector3 HermiteCurve(Vector3 _p0, Vector3 _t0, Vector3 _p1, Vector3 _t1, float _s)
    {
        float s2 = _s * _s;
        float s3 = s2 * _s;
        return (2f * s3 - 3f * s2 + 1f) * _p0 + (s3 - 2f * s2 + _s) * _t0 + (3f * s2 - 2f * s3) * _p1 + (s3 - s2) * _t1;
    }

    /// <summary>
    /// A random point on the ground plane around _center, at most _radius away.
    /// </summary>
    public static Vector3 RandomPosition(Vector3 _center, float _radius)
    {
        return RandomPosition(_center, 0f, _radius);
    }

    /// <summary>
    /// A random point on the ground plane around _center, _minDist to _maxDist away.
    /// </summary>
    public static Vector3 RandomPosition(Vector3 _center, float _minDist, float _maxDist)
    {
        float angle = Random.Range(0f, 2f * Mathf.PI);
        float dist = Random.Range(_minDist, _maxDist);
        return _center + new Vector3(Mathf.Cos(angle) * dist, 0f, Mathf.Sin(angle) * dist);
    }

    /// <summary>
    /// Moves path corner _cur by _offset away from the inside of its turn, so that a flying unit
    /// keeps clear of what the path bends round; only sideways when _horizontal. A straight corner
    /// stays where it is.
    /// </summary>
    public static Vector3 RelocateCorner(Vector3 _prev, Vector3 _cur, Vector3 _next, float _offset, bool _horizontal)
    {
        Vector3 dir = (_cur - _prev).normalized + (_cur - _next).normalized;
        if (_horizontal)
            dir.y = 0f;
        if (dir.sqrMagnitude < 1e-6f)
            return _cur;
        return _cur + dir.normalized * _offset;
    }

    /// <summary>
    /// Byte length (Int32), then the UTF-8 bytes; null is written as empty.
    /// </summary>
    public static void WriteUTF8String(BinaryWriter _writer, string _str)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(_str ?? string.Empty);
        _writer.Write(bytes.Length);
        _writer.Write(bytes);
    }

    public static string ReadUTF8String(BinaryReader _reader)
    {
        return Encoding.UTF8.GetString(_reader.ReadBytes(_reader.ReadInt32()));
    }
}
