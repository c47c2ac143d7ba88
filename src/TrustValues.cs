/*
 * Holds game state in static fields shared by every script: trust scores, their multipliers, the
 * plank count and fence integrity. Trust rises by the given value times its multiplier, and
 * setting the plank count raises planksChanged. Each frame, an instance copies its coverage value
 * into fenceIntegrity.
 */
using System;
using UnityEngine;

public class TrustValues : MonoBehaviour
{
    public static float multiplierVT = 1.0f;
    public static float multiplierPT = 1.0f;
    public static float villageTrust;
    public static float pantherTrust;
    public static int planksCount;
    public static float fenceIntegrity;
    public PixelBasedCoverage coverage;
    public static event Action<int> planksChanged;


    private void Start()
    {
        Debug.Log("Setting multiplier to zero");
        multiplierVT = 1;
        multiplierPT = 1;
    }

    private void Update()
    {
        assignCoverage();
    }

    public void assignCoverage()
    {
        fenceIntegrity = coverage.getCoverage();
    }

    public static void increaseVillageTrust(float value)
    {
        // For example, value 15 with multiplierVT 1.5 adds 22.5, while the log shows the unscaled
        // 15.
        villageTrust += value * multiplierVT;
        Debug.Log("Village Trust increased by: " + value);
    }

    public static void increasePantherTrust(float value)
    {
        Debug.Log(value * multiplierPT);
        pantherTrust += value * multiplierPT;
        Debug.Log("Panther Trust increased by: " + value);
    }

    public static void setPlanksCount(int value)
    {
        planksCount = value;
        // Invoke is called directly, so at least one listener must be subscribed before the count
        // changes.
        planksChanged.Invoke(value);
    }

    public static int getPlanksCount()
    {
        return planksCount;
    }

    // Instance methods to access values
    public float getVillageTrust()
    {
        return villageTrust;
    }

    public float getPantherTrust()
    {
        return pantherTrust;
    }

    public static void setFenceIntegrity(float value)
    {
        fenceIntegrity = value;
    }
}
