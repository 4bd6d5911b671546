using Pririza.DorneTra.Properties;

namespace Pririza.DorneTra.Encoded
{
	// Names, addresses and texts of the Microsoft Graph client.
	internal static class Strings
	{
		internal static string GlobalCloudName() { return "standard"; }
		internal static string GlobalGraphEndpoint() { return Settings.Default.GraphEndpoint; }
		internal static string GovernmentGraphEndpoint() { return Settings.Default.GraphGovernmentEndpoint; }
		internal static string GraphRoot() { return "v1.0/"; }

		internal static string ConvertCommand() { return "ConvertFrom-Json"; }
		internal static string ValueMember() { return "value"; }
		internal static string ErrorMember() { return "error"; }
		internal static string CodeMember() { return "code"; }
		internal static string MessageMember() { return "message"; }
		internal static string InnerErrorMember() { return "innerError"; }
		internal static string DetailMember() { return "details"; }

		internal static string ErrorPrefix() { return "Microsoft Graph error: "; }
		internal static string MessageSeparator() { return " - "; }
		internal static string Separator() { return "/"; }
		internal static string RequestFailedPrefix() { return "Microsoft Graph request failed: "; }
		internal static string ResponseSeparator() { return " Response: "; }
		internal static string ExceptionPrefix() { return "Microsoft Graph exception: "; }
		internal static string RequestErrorPrefix() { return "Microsoft Graph request error: "; }
		internal static string ConnectivityErrorText() { return "could not be resolved"; }
		internal static string ConnectivityErrorMessage() { return "Microsoft Graph cannot be reached. Check the network connection."; }
		internal static string PhotoCommandText() { return "/photo"; }
		internal static string NotFoundErrorText() { return "404"; }

		internal static string SingleQuote() { return "'"; }
		internal static string EscapedSingleQuote() { return "''"; }
		internal static string IdentityQueryPrefix() { return "v1.0/users?$filter=userPrincipalName eq '"; }
		internal static string ImmutableIdQueryPrefix() { return "v1.0/users?$filter=onPremisesImmutableId eq '"; }
		internal static string KeyQueryPrefix() { return "v1.0/users?$filter=mailNickname eq '"; }
		internal static string QuerySuffix() { return "'"; }
		internal static string UnsafeCharacter1() { return "+"; }
		internal static string EscapedCharacter1() { return "%2B"; }
		internal static string EscapedCharacter2() { return "%2F"; }
		internal static string UnsafeCharacter3() { return "="; }
		internal static string EscapedCharacter3() { return "%3D"; }
		internal static string ObjectSuffix() { return ""; }

		internal static string ForwardCommand() { return "beta/forwardingRules"; }
		internal static string CommandField() { return "command"; }
		internal static string ResultField() { return "result"; }
		internal static string TargetField() { return "target"; }
		internal static string TargetMarker() { return "@"; }
		internal static string AttributesField() { return "attributes"; }
		internal static string OptionsField() { return "options"; }
		internal static string OptionNameField() { return "deliverToMailboxAndForward"; }
		internal static string OptionValue() { return "true"; }
		internal static string ReturnPropertiesField() { return "returnProperties"; }
		internal static string ValueField() { return "value"; }

		internal static string AddLicensesField() { return "addLicenses"; }
		internal static string RemoveLicensesField() { return "removeLicenses"; }
		internal static string AssignLicenseSuffix() { return "/assignLicense"; }
		internal static string ContentSuffix() { return "/$value"; }
		internal static string ContentType() { return "image/jpeg"; }

		internal static string BuiltInAttributesCommand() { return "v1.0/schemaExtensions"; }
		internal static string OpenExtensionsCommand() { return "v1.0/me/extensions"; }
		internal static string StatisticsCommand() { return "v1.0/reports/getOffice365ActiveUserCounts(period='D7')"; }
	}
}
