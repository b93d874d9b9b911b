/*
 * Turns JSON strings from the help-desk plugin into a HelpshiftUser or an auth-failure reason.
 * Each method deserializes the text into a string-keyed dictionary and reads fixed keys from it.
 */
using System;
using System.Collections.Generic;
using HSMiniJSON;

namespace Helpshift
{
public static class HelpshiftJSONUtility
{
	/// <summary>
	/// All four keys must be present, because the dictionary indexer throws on a missing one. A
	/// JSON null value becomes an empty string through Convert.ToString.
	/// </summary>
	public static HelpshiftUser getHelpshiftUser(string serializedJSONHelpshiftUser){
		Dictionary<string, object> json = (Dictionary<string, object>)Json.Deserialize (serializedJSONHelpshiftUser);
		string identifier = Convert.ToString (json ["identifier"]);
		string email = Convert.ToString (json ["email"]);
		string authToken = Convert.ToString (json ["authToken"]);
		string name = Convert.ToString (json ["name"]);
		HelpshiftUser.Builder builder = new HelpshiftUser.Builder (identifier, email);
		builder.setName (name);
		builder.setAuthToken (authToken);
		return builder.build();
	}
	public static HelpshiftAuthFailureReason getAuthFailureReason(string serializedJSONAuthFailure){
		Dictionary<string, object> json = (Dictionary<string, object>)Json.Deserialize (serializedJSONAuthFailure);
		string authFailureReason = Convert.ToString (json ["authFailureReason"]);
		// The default is INVALID_AUTH_TOKEN, so only the text "0" maps to AUTH_TOKEN_NOT_PROVIDED.
		// The value "1" and any other value keep the default.
		HelpshiftAuthFailureReason helpshiftAuthFailureReason = HelpshiftAuthFailureReason.INVALID_AUTH_TOKEN;
		if ("0".Equals (authFailureReason)) {
			helpshiftAuthFailureReason = HelpshiftAuthFailureReason.AUTH_TOKEN_NOT_PROVIDED;
		} else if ("1".Equals (authFailureReason)) {
			helpshiftAuthFailureReason = HelpshiftAuthFailureReason.INVALID_AUTH_TOKEN;
		}
		return helpshiftAuthFailureReason;
	}
}
}
