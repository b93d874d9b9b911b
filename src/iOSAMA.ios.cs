/// <summary>
/// iOS ad back end; all its behavior is inherited from CommonAMA.
/// </summary>
public class iOSAMA : CommonAMA
{
	
	
}
