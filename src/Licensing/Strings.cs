namespace Licensing
{
    // Member names of the subscribed SKUs and assigned licences as Microsoft Graph returns them.
    internal static class Strings
    {
        internal static string SkuIdMember() { return "skuId"; }
        internal static string SkuIdKey() { return "skuId"; }
        internal static string DisabledPlansMember() { return "disabledPlans"; }
        internal static string DisabledPlansKey() { return "disabledPlans"; }
        internal static string AssignmentSourceMember() { return "assignedByGroup"; }
        internal static string PartNumberMember() { return "skuPartNumber"; }
        internal static string ServicePlansMember() { return "servicePlans"; }
        internal static string PlanTargetMember() { return "appliesTo"; }
        internal static string PlanTargetValue() { return "user"; }
        internal static string PlanIdMember() { return "servicePlanId"; }
        internal static string PlanNameMember() { return "servicePlanName"; }
        internal static string PlanStateMember() { return "provisioningStatus"; }
        internal static string DisabledPlanState() { return "Disabled"; }
        internal static string ExchangePlanPrefix() { return "EXCHANGE_S_"; }
        internal static string PrepaidUnitsMember() { return "prepaidUnits"; }
        internal static string PrimaryUnitsMember() { return "enabled"; }
        internal static string SecondaryUnitsMember() { return "warning"; }
        internal static string ConsumedUnitsMember() { return "consumedUnits"; }
        internal static string HasExchangePropertyName() { return "HasExchange"; }
        internal static string PSObjectTypeName() { return "PSObject"; }
    }
}
