/*
 * Types for the life system: a life count with its remaining time, the command attached to that
 * data, the maximum and recovery intervals, the scene mode, and error reports.
 */
#region usings

using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion

#region Types

public enum LocalizationParameterKeys
{
    Undefined,
    hero,
    princess,
    villain
}

public enum LifeDataCommand
{
    /// <summary>
    /// Values are fixed explicitly, so the numbers stay the same even if members are reordered.
    /// </summary>
    Info = 0,
    Decrease = 1,
    ClaimExtra = 2
}

public enum LifeSceneMode
{
    Animation,
    Info
};

public enum LifeServiceErrorType
{
    InitialLifeCalculation,
    RefreshTimeError
}

[Serializable]
public struct LifeData
{
    public LifeDataCommand command;
    public int current;
    public int remainingTime;
}

[Serializable]
public struct LifeMetadata
{
    public LifeData data;
    public int max;
    public int recoveryInterval;
    public int extraRecoveryInterval;
}

public struct LifeServiceError
{
    public LifeServiceErrorType errorType;
    public string message;
}

#endregion
