// Stand-in for the InternetReachabilityVerifier asset: a scene component whose status tells
// whether the internet was reached. Here the machine's network is taken as verified once the
// component has started, unless a setting (UNITY_OFFLINE=1) says the device is offline.
using System;
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour
{
    public enum Status { Offline, PendingVerification, NetVerified }

    public Status status = Status.PendingVerification;

    void Start()
    {
        status = Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1" ? Status.Offline : Status.NetVerified;
    }
}
