using UnityEngine;

/// <summary>
/// iOS back end that inherits all its CB behavior from CommonCB.
/// </summary>
public class iOSCB : CommonCB
{

}
