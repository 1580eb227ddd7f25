/*
 * Declares an SDK version string and delegate types for starting SDK initialization and reporting
 * success with a message.
 */
using UnityEngine;

public abstract class PangleBase
{
    public const string PangleSdkVersion = "3.5.0.0";

    public delegate void InitializeSDK(PangleInitializeCallBack callback);

    public delegate void PangleInitializeCallBack(bool success, string message);
}
