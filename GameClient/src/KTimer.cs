using UnityEngine;

/// <summary>
/// Interval timer that its owner advances by Time.deltaTime in Update. m_fElps is the time run
/// so far, m_fInterval the time to run; both are double because callers store double values in
/// them (KCombatState, KPlayerInfo).
/// </summary>
[System.Serializable]
public class KTimer
{
    public double m_fElps;
    public double m_fInterval;

    public KTimer(float _interval)
    {
        m_fInterval = _interval;
    }

    /// <summary>
    /// True on the frame the interval is reached; the timer then runs again from zero.
    /// </summary>
    public bool Update()
    {
        m_fElps += Time.deltaTime;
        if (m_fElps < m_fInterval)
            return false;
        m_fElps = 0;
        return true;
    }

    /// <summary>
    /// True from the frame the interval is reached on; the elapsed time keeps counting.
    /// </summary>
    public bool UpdateNoReset()
    {
        m_fElps += Time.deltaTime;
        return m_fElps >= m_fInterval;
    }

    /// <summary>
    /// As UpdateNoReset, but the elapsed time stops at the interval, so the remaining time stays 0.
    /// </summary>
    public bool UpdateClamp()
    {
        m_fElps = System.Math.Min(m_fElps + Time.deltaTime, m_fInterval);
        return m_fElps >= m_fInterval;
    }

    public void Reset()
    {
        m_fElps = 0;
    }

    public void Reset(float _interval)
    {
        m_fInterval = _interval;
        m_fElps = 0;
    }

    /// <summary>
    /// Elapsed share of the interval, 0 at the start and 1 when it is reached.
    /// </summary>
    public float GetRate()
    {
        return (float)(m_fElps / m_fInterval);
    }

    public float GetRemainingTime()
    {
        return (float)(m_fInterval - m_fElps);
    }
}
