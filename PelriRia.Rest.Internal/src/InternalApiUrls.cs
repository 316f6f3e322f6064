/*
 * Holds relative route templates for the internal REST services as string constants, which the
 * request classes combine with a base address. Placeholders in braces, such as {id}, {year} or
 * {productId}, are not filled in here; a caller must replace each one before sending. No template
 * starts with a slash, and the version prefix ("v1/", "v2/", "api/v1/" and similar) is part of
 * each template, so the base address must not repeat it. Several constants hold the same string,
 * and in those cases which operation runs depends entirely on the calling code.
 */
namespace PelriRia.Rest.Internal
{
    /// <summary>
    /// With no access modifier the class is internal to this assembly. Its members are const, so
    /// the compiler substitutes each value at its use site, and the values can serve wherever a
    /// constant expression is required.
    /// </summary>
    class InternalApiUrls
    {
        /// <summary>
        /// Product statistics routes share one shape: v1/products/{id}/stats/&lt;kind&gt;, with
        /// /days, /hours or /aggregates appended for finer cuts. For example, with {id} replaced by
        /// 42, this template becomes v1/products/42/stats/comments/days.
        /// </summary>
        public const string AnalyticsCommentProductDayStats = "v1/products/{id}/stats/comments/days";
        public const string AnalyticsCommentProductDayHourStats = "v1/products/{id}/stats/comments/hours";
        public const string AnalyticsCommentProductAggregateStats = "v1/products/{id}/stats/comments/aggregates";
        /// <summary>
        /// The byids variants carry no placeholder, so the set of products they cover is not
        /// encoded in the route itself.
        /// </summary>
        public const string AnalyticsCommentProductAggregateStatsByIds = "v1/products/byids/stats/comments/aggregates";
        /// <summary>
        /// This string is identical to AnalyticsAddCommentProduct. The downloads, ratings, views,
        /// keywords and referers totals match their Add constants in the same way, and so do the
        /// account view and follow totals. Editing one constant leaves its twin unchanged, so both
        /// must be updated if a route moves.
        /// </summary>
        public const string AnalyticsCommentProductTotalStats = "v1/products/{id}/stats/comments";
        public const string AnalyticsDownloadProductDayStats = "v1/products/{id}/stats/downloads/days";
        public const string AnalyticsDownloadProductDayHourStats = "v1/products/{id}/stats/downloads/hours";
        public const string AnalyticsDownloadProductAggregateStats = "v1/products/{id}/stats/downloads/aggregates";
        public const string AnalyticsDownloadProductAggregateStatsByIds = "v1/products/byids/stats/downloads/aggregates";
        public const string AnalyticsDownloadProductTotalStats = "v1/products/{id}/stats/downloads";
        /// <summary>
        /// In the by/users/{id} routes the placeholder follows fixed "users" segments. The value
        /// substituted is therefore the one the users segment names, not a product id, even though
        /// the path begins with "products".
        /// </summary>
        public const string AnalyticsDownloadProductByUserDayStats = "v1/products/by/users/{id}/stats/downloads/days";
        public const string AnalyticsRatingProductDayStats = "v1/products/{id}/stats/ratings/days";
        public const string AnalyticsRatingProductDayHourStats = "v1/products/{id}/stats/ratings/hours";
        public const string AnalyticsRatingProductAggregateStats = "v1/products/{id}/stats/ratings/aggregates";
        public const string AnalyticsRatingProductAggregateStatsByIds = "v1/products/byids/stats/ratings/aggregates";
        public const string AnalyticsRatingProductTotalStats = "v1/products/{id}/stats/ratings";
        /// <summary>
        /// Both {id} and {productId} must be replaced; replacing only {id} leaves "{productId}" in
        /// the path. For example, id 7 and productId 12 give
        /// v1/users/7/actions/ratings/products/12.
        /// </summary>
        public const string AnalyticsRatingProductByUserAction = "v1/users/{id}/actions/ratings/products/{productId}";
        public const string AnalyticsViewProductDayStats = "v1/products/{id}/stats/views/days";
        public const string AnalyticsViewProductDayHourStats = "v1/products/{id}/stats/views/hours";
        public const string AnalyticsViewProductAggregateStats = "v1/products/{id}/stats/views/aggregates";
        public const string AnalyticsViewProductAggregateStatsByIds = "v1/products/byids/stats/views/aggregates";
        public const string AnalyticsViewProductTotalStats = "v1/products/{id}/stats/views";
        /// <summary>
        /// The by/owners routes follow the same pattern as by/users, with the owner's value in
        /// {id}.
        /// </summary>
        public const string AnalyticsViewProductByOwnerDayStats = "v1/products/by/owners/{id}/stats/views/days";
        public const string AnalyticsViewProductByOwnerTotalStats = "v1/products/by/owners/{id}/stats/views";
        public const string AnalyticsViewProductByUserDayStats = "v1/products/by/users/{id}/stats/views/days";
        public const string AnalyticsViewProductByOwnerAggregateStats = "v1/products/by/owners/{id}/stats/views/aggregates";
        public const string AnalyticsViewProductByUserAction = "v1/users/{id}/actions/last-views";
        /// <summary>
        /// Differs from the route above only in its final segment, "visible-last-views" instead of
        /// "last-views".
        /// </summary>
        public const string AnalyticsViewProductByUserActionVisible = "v1/users/{id}/actions/visible-last-views";
        /// <summary>
        /// Follows the same two-placeholder rule as the ratings action route: {id} first,
        /// {productId} last.
        /// </summary>
        public const string AnalyticsDeleteViewProductByUserAction = "v1/users/{id}/actions/views/{productId}";
        /// <summary>
        /// Month and total variants exist per grouping (categories, tags, themes); the month ones
        /// differ only by a trailing "/months".
        /// </summary>
        public const string AnalyticsViewProductByUserAndDmozCategoryMonthStats = "v1/products/by/users/{id}/stats/views/by/dmozcategories/months";
        public const string AnalyticsViewProductByUserAndDmozCategoryTotalStats = "v1/products/by/users/{id}/stats/views/by/dmozcategories";
        public const string AnalyticsViewProductByUserAndTagMonthStats = "v1/products/by/users/{id}/stats/views/by/tags/months";
        public const string AnalyticsViewProductByUserAndTagTotalStats = "v1/products/by/users/{id}/stats/views/by/tags";
        public const string AnalyticsViewProductByUserAndThemeMonthStats = "v1/products/by/users/{id}/stats/views/by/themes/months";
        public const string AnalyticsViewProductByUserAndThemeTotalStats = "v1/products/by/users/{id}/stats/views/by/themes";
        /// <summary>
        /// Unlike the by/users/{id} forms above, this route has nothing to substitute.
        /// </summary>
        public const string AnalyticsViewProductByAllUserDayStats = "v1/products/by/users/stats/views/days";
        public const string AnalyticsKeywordProductDayStats = "v1/products/{id}/stats/keywords/days";
        public const string AnalyticsKeywordProductTotalStats = "v1/products/{id}/stats/keywords";
        /// <summary>
        /// The keyword-and-position route uses a hyphenated segment, "keywords-position", so it
        /// cannot be built by appending to the keywords route.
        /// </summary>
        public const string AnalyticsKeywordAndPositionProductDayStats = "v1/products/{id}/stats/keywords-position/days";
        public const string AnalyticsRefererProductTotalStats = "v1/products/{id}/stats/referers";
        public const string AnalyticsRefererDomainProductTotalStats = "v1/products/{id}/stats/referers-domain";
        public const string AnalyticsVisitProductDayStats = "v1/products/{id}/stats/visits/days";
        public const string AnalyticsSocialProductDayStats = "v1/products/{id}/stats/socials/days";
        public const string AnalyticsSuggestTotalStats = "v1/features/stats/suggests/by/models/{id}";
        public const string AnalyticsProductSuggestClickStats = "v1/features/stats/suggests/clicks";
        /// <summary>
        /// This suggest route is on v2 while its neighbours stay on v1; each string fixes its own
        /// version.
        /// </summary>
        public const string AnalyticsProductSuggestStats = "v2/features/stats/suggests";
        public const string AnalyticsViewAccountDayStats = "v1/accounts/{id}/stats/views/days";
        public const string AnalyticsViewAccountDayHourStats = "v1/accounts/{id}/stats/views/hours";
        public const string AnalyticsViewAccountTotalStats = "v1/accounts/{id}/stats/views";
        public const string AnalyticsViewAccountAggregateStats = "v1/accounts/{id}/stats/views/aggregates";
        public const string AnalyticsFollowAccountDayStats = "v1/accounts/{id}/stats/follows/days";
        public const string AnalyticsFollowAccountDayHourStats = "v1/accounts/{id}/stats/follows/hours";
        public const string AnalyticsFollowAccountTotalStats = "v1/accounts/{id}/stats/follows";
        public const string AnalyticsFollowAccountAggregateStats = "v1/accounts/{id}/stats/follows/aggregates";
        public const string AnalyticsAddSeoProducts = "v1/products/stats/seo";
        public const string AnalyticsAddSocialProducts = "v1/products/stats/socials";
        public const string AnalyticsAddViewProduct = "v1/products/{id}/stats/views";
        public const string AnalyticsAddCommentProduct = "v1/products/{id}/stats/comments";
        public const string AnalyticsAddDownloadProduct = "v1/products/{id}/stats/downloads";
        public const string AnalyticsAddRateProduct = "v1/products/{id}/stats/ratings";
        public const string AnalyticsAddKeywordProduct = "v1/products/{id}/stats/keywords";
        public const string AnalyticsAddRefererProduct = "v1/products/{id}/stats/referers";
        /// <summary>
        /// The read-parts add route is on v2, while the read-part queries further down use v1.
        /// </summary>
        public const string AnalyticsAddReadPartProduct = "v2/products/{id}/stats/read-parts";
        /// <summary>
        /// {year} and {month} fill separate segments; how they are formatted (for example 3 or 03
        /// for March) is left to the caller.
        /// </summary>
        public const string AnalyticsProcessReadProduct = "v1/products/stats/reads/{year}/{month}";
        public const string AnalyticsAddViewAccount = "v1/accounts/{id}/stats/views";
        public const string AnalyticsAddFollowAccount = "v1/accounts/{id}/stats/follows";
        /// <summary>
        /// The publisher and subscriber read-part routes come with and without {id}. Each form
        /// still needs {year} and {month}, so a single template here can need three substitutions.
        /// </summary>
        public const string AnalyticsGetReadPartByInSubPublisherAndProductMonthStats = "v1/products/by/publishers/{id}/products/stats/aggregate-read-parts/months/{year}/{month}";
        public const string AnalyticsGetFullReadPartByInSubPublisherAndProductMonthStats = "v1/products/by/publishers/products/stats/aggregate-read-parts/months/{year}/{month}";
        public const string AnalyticsGetReadPartByInSubPublisherMonthStat = "v1/products/by/publishers/{id}/stats/aggregate-read-parts/months/{year}/{month}";
        public const string AnalyticsGetReadPartByInSubPublisherMonthStats = "v1/products/by/publishers/stats/aggregate-read-parts/months/{year}/{month}";
        public const string AnalyticsGetReadPartByInSubscriberMonthStats = "v1/products/by/subscribers/products/stats/aggregate-read-parts/months/{year}/{month}";
        public const string AnalyticsGetReadPartByInSubscriberAndProductMonthStats = "v1/products/by/subscribers/{id}/products/stats/aggregate-read-parts/months/{year}/{month}";
        public const string AnalyticsGetReadPartByUserAndProductMonthStats = "v1/products/by/users/users/{id}/stats/aggregate-read-parts/months/{year}/{month}";
        /// <summary>
        /// The single-product form takes {productId} after {id}; the products form below drops it,
        /// so no product appears in its path.
        /// </summary>
        public const string AnalyticsGetReadPartByUserAndProductAndPartDayStat = "v1/products/by/users/{id}/stats/read-parts/{productId}";
        public const string AnalyticsGetReadPartByUserAndProductsAndPartDayStat = "v1/products/by/users/{id}/stats/read-parts/products";
        public const string AnalyticsGetReadPartByProductAndUserDayStats = "v1/products/by/users/products/{id}/stats/read-parts";
        /// <summary>
        /// The all-aggregates and all-totals routes differ only by the trailing "/aggregates"
        /// segment.
        /// </summary>
        public const string AnalyticsGetAllAggregatesStat = "v1/products/{id}/stats/all/aggregates";
        /// <summary>
        /// Despite the Async suffix in these names, the constants are plain path strings; the v2
        /// product stats routes sit beside v1 ones.
        /// </summary>
        public const string AnalyticsGetAllTotalStatAsync = "v1/products/{id}/stats/all";
        public const string AnalyticsGetProductStatV2Async = "v2/products/{id}/stats";
        public const string AnalyticsGetProductsStatV2Async = "v2/products/byids/stats";

        /// <summary>
        /// {day} fills a single segment, so a day value formatted with slashes would add path
        /// segments instead of filling one.
        /// </summary>
        public const string GoogleAnalyticsStoreProductTraficMetricForDay = "v1/products/ga/{day}";
        /// <summary>
        /// The traffic-metric routes have no placeholders, so nothing in these paths selects a
        /// product or a date.
        /// </summary>
        public const string GoogleAnalyticsGetProductTraficMetric = "v1/products/ga";
        public const string GoogleAnalyticsGetCatalogLandingPageTraficMetric = "v1/catalog-lp/ga";
        public const string GoogleAnalyticsGetCatalogLandingPageSeoReport = "v1/catalog-lp/ga/seo-report";
        public const string ReportingGetSubscriptionReportByYearAndMonth = "v1/reports/subscriptions/{year}/{month}";
        /// <summary>
        /// {startDate} and {endDate} are each one segment, so a formatted date must contain no '/'
        /// or it will shift the segments after it.
        /// </summary>
        public const string ReportingGetCatalogTraficPerformanceAggregatedByOwnerReportByDateRange = "v1/reports/catalog-performance/{startDate}/{endDate}";
        public const string ReportingGetMelreNix = "v1/reports/melrenix";
        /// <summary>
        /// This route takes four placeholders in a fixed order, {productId}, {brandId}, {startDate}
        /// and {endDate}, and all four must be replaced.
        /// </summary>
        public const string ReportingGetViewProductActionByProductAndDateAsync = "v1/users/product/last-views/{productId}/{brandId}/{startDate}/{endDate}";
        /// <summary>
        /// Here the range placeholders are {begin} and {end}, not {startDate} and {endDate}, so a
        /// replacement keyed by placeholder name must use these names for this route.
        /// </summary>
        public const string ReportingGetSubscriptionsIncomesByPartnerAndDateRange = "v1/reports/partnerSubscriptionReport/{accountId}/{begin}/{end}";
        public const string ReportingGetDiscountUserByMonth = "v1/reports/user-reading/byDiscount/{discountId}/{year}/{month}";
        /// <summary>
        /// Has no placeholder; the products covered are not part of the path.
        /// </summary>
        public const string ReportingViewsByProducts = "v1/reports/view-product/byProducts";

        /// <summary>
        /// Takes three date parts as separate segments, {year}/{month}/{day}.
        /// </summary>
        public const string DataStudioUserReadingProcessDay = "v1/datastudio/user-reading/{year}/{month}/{day}";


        /// <summary>
        /// Identical to AffiliatesPostAffiliate. The same pairing holds for AffiliatesAddDiscount
        /// and AffiliatesRemoveDiscount, so listing versus creating, and adding versus removing, is
        /// decided by the caller.
        /// </summary>
        public const string AffiliatesGetAffiliates = "v1/affiliates";
        public const string AffiliatesPostAffiliate = "v1/affiliates";
        /// <summary>
        /// {name} fills a path segment, so a name containing '/', spaces or other reserved
        /// characters must be escaped before it is substituted.
        /// </summary>
        public const string AffiliatesGetAffiliateUserByAffiliateAndAffiliateUserId = "v1/affiliates/{name}/users/{userId}";
        public const string AffiliatesGetAffiliateUserByAffiliateAndAccountId = "v1/affiliates/{name}/accounts/{accountId}";
        public const string AffiliatesGetAffiliateUsersByAffiliate = "v1/affiliates/{name}/users";
        public const string AffiliatesAddAffiliateUser = "v1/affiliates/{name}/accounts";
        /// <summary>
        /// The byparams route puts no parameters in the path, only the affiliate {name}.
        /// </summary>
        public const string AffiliatesGetAffiliateUserByAffiliateAndParams = "v1/affiliates/{name}/accounts/byparams";
        public const string AffiliatesGetAffiliatesByAccount = "v1/affiliates/by-account";
        public const string AffiliatesGetAffiliatesByAccountsIds = "v1/affiliates/by-accounts-ids";
        public const string AffiliatesAddDiscount = "v1/affiliates/{name}/discount/{discountId}";
        public const string AffiliatesRemoveDiscount = "v1/affiliates/{name}/discount/{discountId}";
        public const string AffiliatesRemoveAllAffiliateFromDiscount = "v1/affiliates/by/discounts/{discountId}";
        /// <summary>
        /// The user-state routes come as a pair that differs only in whether a trailing {id} is
        /// present.
        /// </summary>
        public const string AffiliatesGetDigitalVirgoCountryByService = "v1/digitalvirgo/country-by-service/{id}";
        public const string AffiliatesGetDigitalVirgoUserState = "v1/digitalvirgo/user-state/{id}";
        public const string AffiliatesGetDigitalVirgoCurrentUserState = "v1/digitalvirgo/user-state";
        public const string AffiliatesPostMelreNixActivation = "v1/melrenix/activation";
        /// <summary>
        /// The activation-by-month route needs {year} and {month}; the activation route above has
        /// no placeholder.
        /// </summary>
        public const string AffiliatesGetMelreNixActivationByMonth = "v1/melrenix/activation/by-month/{year}/{month}";
        public const string AffiliatesGetEntAuthUrl = "v1/ent/auth-url";
        public const string AffiliatesGetEntUserInfo = "v1/ent/user-info";
        public const string AffiliatesGetOfferTypeParams = "v1/affiliates/{name}/offer-type/{offerTypeId}";

        /// <summary>
        /// The payment-info Put routes share the prefix v1/payments/user-infos/by/sellers/{id} and
        /// differ only in their last segment. UserIncomesGetPaymentInfoByUserId is that prefix
        /// alone.
        /// </summary>
        public const string UserIncomesPutPaypalPaymentInfo = "v1/payments/user-infos/by/sellers/{id}/paypal";
        public const string UserIncomesPutRibPaymentInfo = "v1/payments/user-infos/by/sellers/{id}/rib";
        public const string UserIncomesPutCheckPaymentInfo = "v1/payments/user-infos/by/sellers/{id}/check";
        public const string UserIncomesPutUnmanagedPaymentInfo = "v1/payments/user-infos/by/sellers/{id}/unmanaged";
        public const string UserIncomesPutOrangeMoneyPaymentInfo = "v1/payments/user-infos/by/sellers/{id}/orange-money";
        public const string UserIncomesGetPaymentInfoByUserId = "v1/payments/user-infos/by/sellers/{id}";
        public const string UserIncomesGetPayment = "v1/sales/payments/{id}";
        /// <summary>
        /// The monthly generate routes take {year}/{month}; the semester routes take only {year}
        /// and fix the half-year in a literal segment.
        /// </summary>
        public const string UserIncomesGenerateUserSalePaymentsForYearAndMonth = "v1/sales/payments/{year}/{month}/generate";
        public const string UserIncomesGenerateUserSalePaymentsForYearAndFirstSemester = "v1/sales/payments/{year}/first-semester/generate";
        public const string UserIncomesGenerateUserSalePaymentsForYearAndSecondSemester = "v1/sales/payments/{year}/second-semester/generate";
        public const string UserIncomesGenerateUserSubscriptionIncomesPaymentsForYearAndMonth = "v1/subscription-incomes/payments/{year}/{month}/generate";
        public const string UserIncomesGenerateUserSubscriptionIncomesPaymentsForYearAndFirstSemester = "v1/subscription-incomes/payments/{year}/first-semester/generate";
        public const string UserIncomesGenerateUserSubscriptionIncomesPaymentsForYearAndSecondSemester = "v1/subscription-incomes/payments/{year}/second-semester/generate";
        public const string UserIncomesCreditPayment = "v1/payments/credit";
        /// <summary>
        /// {groupName} is substituted as a path segment, so it needs the same escaping as {name}
        /// above.
        /// </summary>
        public const string UserIncomesGetLastPaymentForUserAndGroupName = "v1/payments/last/by/sellers/{id}/{groupName}";
        public const string UserIncomesGetPaymentsForUserAndGroupName = "v1/payments/by/sellers/{id}/{groupName}";
        /// <summary>
        /// PutUserSales and GetUserSalesByDateBetween share "v1/sales"; the date range is not part
        /// of the path.
        /// </summary>
        public const string UserIncomesPutUserSales = "v1/sales";
        public const string UserIncomesGetUserSalesByDateBetween = "v1/sales";
        public const string UserIncomesGetUserSalesBySellerAndDateBetween = "v1/sales/by/sellers/{id}";
        public const string UserIncomesGetUserSaleProductsBySellerAndDateBetween = "v1/sales/by/sellers/{id}/products";
        public const string UserIncomesGetUserSaleProductsByProductAndDateBetween = "v1/sales/by/products/{id}";
        public const string UserIncomesGetUserSaleSummariesBySellerAndDateBetween = "v1/sales/by/sellers/{id}/summaries";
        public const string UserIncomesGetNextSalePaymentDate = "v1/sales/by/sellers/{id}/payments/next-date";
        public const string UserIncomesGetUserCommissionPercent = "v1/sales/user-commission-percents";
        /// <summary>
        /// Cancel and uncancel differ only in their final segment, "cancel" or "uncancel".
        /// </summary>
        public const string CancelByOrderLineId = "v1/sales/by/order-lines/{id}/cancel";
        public const string UnCancelByOrderLineId = "v1/sales/by/order-lines/{id}/uncancel";
        public const string UserIncomesCountSalesByProductId = "v1/sales/by/products/{id}/count";
        public const string UserIncomesGetNetUserCommision = "v1/sales/net-user-commissions";
        /// <summary>
        /// The revenue-sharing generate route sits under subscription-incomes and takes
        /// {year}/{month} like the monthly payment routes.
        /// </summary>
        public const string UserIncomesGenerateRevenueSharingIncome = "v1/subscription-incomes/revenue-sharing/{year}/{month}/generate";
        public const string UserIncomesGetSubscriptionIncomeBySellerAndDateBetween = "v1/subscription-incomes/by/sellers/{id}";
        public const string UserIncomesPostOrangeMoneyTransaction = "v1/orange-money/pay";
        public const string UserIncomesGetOrangeMoneyUnpaidPayments = "v1/orange-money/unpaid";
        public const string UserIncomesGetOrangeMoneyMonthBalance = "v1/orange-money/month-balance";
        public const string UserIncomesGetOrangeMoneyTotalBalance = "v1/orange-money/total-balance";
        public const string UserIncomesGetOrangeMoneyCountries = "v1/orange-money/countries";
        /// <summary>
        /// The id and code availability routes are identical apart from the placeholder name, so
        /// either value lands in the same segment.
        /// </summary>
        public const string UserIncomesGetOrangeMoneyCountryAvailabilityById = "v1/orange-money/countries/{id}/is-available";
        public const string UserIncomesGetOrangeMoneyCountryAvailabilityByCode = "v1/orange-money/countries/{code}/is-available";
        public const string UserIncomesPutOrangeMoneyCountries = "v1/orange-money/countries";

        /// <summary>
        /// These account-utility routes carry an "api/" prefix in the template itself, unlike the
        /// "v1/" and "v2/" routes above.
        /// </summary>
        public const string AccountUtilsChangePasswordWithHash = "api/v1/accounts/{id}/change-passwords";
        public const string AccountUtilsCheckPasswordChangeHash = "api/v1/accounts/{id}/check-password-change-hashs";
        public const string AccountUtilsGetForgotPasswordHash = "api/v1/accounts/{id}/forgot-password-hash";
        public const string AccountUtilsActivity = "api/v1/accounts/activity";
        public const string AccountUtilsGenerateUsername = "api/v1/accounts/generate-username";
        
        /// <summary>
        /// The order-subscription routes exist with and without an order id; only the longer one
        /// needs {id} replaced.
        /// </summary>
        public const string OrderSubscriptions = "v1/orders/subscriptions";
        public const string OrderSubscriptionsByOrderId = "v1/orders/subscriptions/by/order/{id}";

        /// <summary>
        /// Subscription lookups are on v2. The byname and start-with routes have no placeholder, so
        /// the name being looked up is not in the path.
        /// </summary>
        public const string SubscriptionsGetSubscriptions = "v2/subscriptions";
        public const string SubscriptionsGetSubscriptionByName = "v2/subscriptions/byname";
        public const string SubscriptionsGetSubscriptionById = "v2/subscriptions/{id}";
        public const string SubscriptionsGetSubscriptionByNameStartWith = "v2/subscriptions/start-with";

        public const string AccountSubscriptions = "v2/account-subscriptions";
        public const string AccountSubscriptionsGetAccountSubscriptionById = "v2/account-subscriptions/{id}";
        public const string AccountSubscriptionsReactivate = "v2/account-subscriptions/{id}/reactivate";
        public const string AccountSubscriptionsUnsubscribe = "v2/account-subscriptions/{id}/unsubscribe";
        public const string AccountSubscriptionsUpdateGroups = "v2/account-subscriptions/{id}/update-groups";
        /// <summary>
        /// The by/accounts routes come with and without {id}; the forms without it name no account
        /// in the path.
        /// </summary>
        public const string AccountSubscriptionsGetCurrentAccountSubscriptions = "v2/account-subscriptions/by/accounts";
        public const string AccountSubscriptionsGetAccountSubscriptionsByAccountId = "v2/account-subscriptions/by/accounts/{id}";
        public const string AccountSubscriptionsGetCurrentAccountSubscriptionExpirationDate = "v2/account-subscriptions/by/accounts/expiration-dates";
        public const string AccountSubscriptionsGetCurrentAccountSubscriptionExpirationDateByAccountId = "v2/account-subscriptions/by/accounts/{id}/expiration-dates";
        public const string AccountSubscriptionsGetCurrentAccountSubscriptionSummaryByAccountId = "v2/account-subscriptions/by/accounts/{id}/summaries/current";
        public const string AccountSubscriptionsGetCurrentAccountSubscriptionSummary = "v2/account-subscriptions/by/accounts/summaries/current";

        /// <summary>
        /// This route has no longitude or latitude placeholder; the coordinates are not part of its
        /// path.
        /// </summary>
        public const string PlaceGetFranceRegionByLongitudeAndLatitude = "v1/nearest/country-france/bytype/adm1";
        public const string PlaceGetById = "v1/places/{id}";
        /// <summary>
        /// The change-card and prepare routes need {id}; the validate, failed and update routes
        /// take no placeholder.
        /// </summary>
        public const string SubscriptionOgoneChangeCard = "v1/payments/ogone/change-card/{id}";
        public const string SubscriptionOgonePrepare = "v1/payments/ogone/prepare/{id}";
        public const string SubscriptionOgonePaymentValidate = "v1/payments/ogone/validate";
        public const string SubscriptionOgonePaymentFailed = "v1/payments/ogone/failed";
        public const string SubscriptionOgonePaymentUpdate = "v1/payments/ogone/update";
        /// <summary>
        /// This route carries a query string with two placeholders. {code} and {subscriptionId} sit
        /// in the query, so a code containing '&amp;', '=' or '#' must be URL-encoded before
        /// substitution or it alters the query.
        /// </summary>
        public const string SubscriptionDiscountsIsCodeValid = "v1/discounts/is-code-valid?code={code}&subscriptionId={subscriptionId}"; 
        
        /// <summary>
        /// The singular price routes take {id}; the plural ones have no placeholder.
        /// </summary>
        public const string SubscriptionProductGetPublicPrice = "v1/products/{id}/public-price";
        public const string SubscriptionProductGetPublicPrices = "v1/products/public-prices";
        public const string SubscriptionProductGetRentalPrice = "v1/products/{id}/rental-prices";
        public const string SubscriptionProductGetRentalPrices = "v1/products/rental-prices";
        public const string SubscriptionProductGetRentalPriceByPage = "v1/products/{id}/rental-prices/by-pages";
        public const string SubscriptionProductGetRentalPricesByPage = "v1/products/rental-prices/by-pages";

        public const string GroupsGetAccountGroups = "api/v1/accounts/groups";
        /// <summary>
        /// Both {accountId} and {groupId} must be replaced, and the path puts the account first.
        /// </summary>
        public const string GroupsAddGroupToAccount = "api/v1/accounts/groups/{accountId}/{groupId}";

        //Notations
        public const string ProductVoteEligibility = "api/v1/products/{productId}/isEligibleToVote";
        /// <summary>
        /// Unlike the neighbouring vote routes, the details route has no {productId}.
        /// </summary>
        public const string ProductVotesDetails = "api/v1/products/votesDetails";
        public const string ProductVoteValue = "api/v1/account/vote/{productId}";

        //Mobile rating
        public const string SettingsMobilePopinRating = "api/mobileapp/v1/settings/rating-popin";

        //SELECTION
        public const string SelectionSearch = "api/v1/selection/search";
        
        //Streaming audio
        public const string StreamingAudioInfo = "v1/products/{productId}/info";
        /// <summary>
        /// Uses the same {productId} placeholder as the v1 route; only the version segment differs.
        /// </summary>
        public const string StreamingAudioInfoV2 = "v2/products/{productId}/info";
    
        //streaming reader
        public const string StreamingReaderInfo = "v1/products/{productId}/documents/{documentId}/reader-info?embed={embed}";

        /// <summary>
        /// Keyed by {documentId} alone, with no {productId}.
        /// </summary>
        public const string StreamingDocumentCss = "v1/documents/{documentId}/css";

        /// <summary>
        /// {font} fills a single segment after "css/fonts", so it needs escaping like any other
        /// path value.
        /// </summary>
        public const string StreamingFontCss = "v1/documents/{documentId}/css/fonts/{font}";

        /// <summary>
        /// The html, image and flash page routes each need {productId}, {documentId} and
        /// {indexPage}, and differ only in their final segment.
        /// </summary>
        public const string StreamingHtmlPage = "v1/products/{productId}/documents/{documentId}/pages/{indexPage}/html";

        public const string StreamingImagePage = "v1/products/{productId}/documents/{documentId}/pages/{indexPage}/images";

        public const string StreamingFlashPage = "v1/products/{productId}/documents/{documentId}/pages/{indexPage}/flash";

        /// <summary>
        /// Like the reader-info route, this one carries {embed} in its query string, which makes
        /// three placeholders to replace.
        /// </summary>
        public const string StreamingInterPage = "v1/products/{productId}/documents/{documentId}/reader-inter-pages?embed={embed}";
        

        //Streaming Video
        public const string StreamingVideoInfo = "v1/video/{productId}/info";
    }
}
