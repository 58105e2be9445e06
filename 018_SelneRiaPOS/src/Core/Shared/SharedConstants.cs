/*
 * Gathers two kinds of shared string members: fixed constants, and resource-backed texts that are
 * read through SelneRia.POS.Resources.Strings. The constant fields hold literal values. The
 * read-only properties forward each read to a member of that resources class; most use the same
 * name, and the few exceptions are marked where they occur. No text is cached here. The only state
 * is the trailing group of preference-name fields, which are set by their initializers. Nothing
 * needs to be called first, so any member can be read at any time through the type name.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelneRia.POS.Core.Shared
{
	/// <summary>
	/// Every member is static or const, so callers use SharedConstants.Member and never need an
	/// instance; no member reads or writes per-instance data.
	/// </summary>
	public class SharedConstants
	{
		#region Constant Fields
		/// <summary>
		/// These are const, so the compiler copies each value into every calling assembly. For
		/// example, if FIRST_NAME_FIELD changed from "FirstName" to another value, a caller built
		/// earlier and not rebuilt would keep comparing against "FirstName". Changing any value
		/// here therefore means rebuilding everything that references it.
		/// </summary>
		public const string MANDATORY_OPTIONS_FIELD = "MandatoryOptions";
		/// <summary>
		/// Each constant is a distinct literal; no two values in this region are equal, so code
		/// that switches on them cannot hit a duplicate case label.
		/// </summary>
		public const string TITLE_FIELD = "Title";
		public const string FIRST_NAME_FIELD = "FirstName";
		public const string LAST_NAME_FIELD = "LastName";
		public const string COMPANY_FIELD = "Company";
		/// <summary>
		/// EMAIL_FIELD, PHONE_NUMBER_FIELD and EMAIL_OR_PHONE_FIELD are three separate values. Code
		/// that checks for the combined one will not match either single one, and the reverse is
		/// also true.
		/// </summary>
		public const string EMAIL_FIELD = "Email";
		public const string PHONE_NUMBER_FIELD = "PhoneNumber";
		public const string EMAIL_OR_PHONE_FIELD = "EmailOrPhone";
		/// <summary>
		/// The two address values differ only in their final digit, so a prefix or case-insensitive
		/// match on them would not tell them apart; only an exact comparison does.
		/// </summary>
		public const string ADRESS1_FIELD = "Adress1";
		public const string ADRESS2_FIELD = "Adress2";
		public const string CITY_FIELD = "City";
		public const string STATE_FIELD = "State";
		public const string ZIP_CODE_FIELD = "ZipCode";
		public const string COUNTRY_FIELD = "Country";
		/// <summary>
		/// This is the last constant; everything after it in the class is evaluated at run time
		/// rather than being fixed at compile time.
		/// </summary>
		public const string PHONE_MASK_FIELD = "PhoneMask";
		#endregion
		#region Public Properties
		/// <summary>
		/// Every property below has only a getter and no backing field. Each read evaluates the
		/// resources member at that moment, so whatever that member returns when the caller asks is
		/// what the caller gets; nothing is captured when this class is first loaded.
		/// </summary>
		public static string GLOBAL_RMHPOS_TITLE
		{
			get
			{
				// Callers bind to this getter rather than to a copied value. A change to the text
				// behind it therefore reaches callers without rebuilding them, unlike the const
				// fields above.
				return SelneRia.POS.Resources.Strings.GLOBAL_RMHPOS_TITLE;

			}
		}
		/// <summary>
		/// The in-range warning and the positive-value warning below are two separate resource
		/// entries, so each can be reworded without affecting the other.
		/// </summary>
		public static string GLOBAL_WARNING_PERCENTAGEVALUEINRANGE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.GLOBAL_WARNING_PERCENTAGEVALUEINRANGE_MESSAGE;
			}
		}
		public static string GLOBAL_WARNING_POSITIVEPERCENTAGEVALUE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.GLOBAL_WARNING_POSITIVEPERCENTAGEVALUE_MESSAGE;
			}
		}
		/// <summary>
		/// This is a separate entry from the two percentage warnings above; it is forwarded in the
		/// same way.
		/// </summary>
		public static string GLOBAL_WARNING_ERRORINPUT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.GLOBAL_WARNING_ERRORINPUT_MESSAGE;
			}
		}

		/// <summary>
		/// GLOBAL_ACTION_WOULDYOULIKETO_MESSAGE and GLOBAL_ACTION_DOYOUWISHTOCONTINUE_MESSAGE,
		/// further down, read two different resource members even though both sit in the
		/// GLOBAL_ACTION run.
		/// </summary>
		public static string GLOBAL_ACTION_WOULDYOULIKETO_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.GLOBAL_ACTION_WOULDYOULIKETO_MESSAGE;
			}
		}

		/// <summary>
		/// This GLOBAL entry, and the configuration and security entries that follow, each have a
		/// TRANSACTION_ACTION counterpart further down that reads a different resource member.
		/// Editing one text leaves its counterpart unchanged.
		/// </summary>
		public static string GLOBAL_ACTION_CASHIERISNOTLOGGEDINTOTRANSACTION_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.GLOBAL_ACTION_CASHIERISNOTLOGGEDINTOTRANSACTION_MESSAGE;
			}
		}

		/// <summary>
		/// This is separate from TRANSACTION_ACTION_CONFIGURATIONNOTREGISTERED_MESSAGE, which reads
		/// its own resource member.
		/// </summary>
		public static string GLOBAL_ACTION_CONFIGURATIONISNOTREGISTERED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.GLOBAL_ACTION_CONFIGURATIONISNOTREGISTERED_MESSAGE;
			}
		}
		/// <summary>
		/// This is separate from TRANSACTION_ACTION_SECURITYISNOTREGISTER_MESSAGE; the two names
		/// and their resource members differ in both prefix and ending.
		/// </summary>
		public static string GLOBAL_ACTION_SECURITYISNOTREGISTERED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.GLOBAL_ACTION_SECURITYISNOTREGISTERED_MESSAGE;
			}
		}
		public static string GLOBAL_ACTION_DOYOUWISHTOCONTINUE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.GLOBAL_ACTION_DOYOUWISHTOCONTINUE_MESSAGE;
			}
		}
		/// <summary>
		/// The MAIN_ACTION run starts here. Like every group in this class, it is grouped only by
		/// name prefix, and declaration order has no effect on lookup.
		/// </summary>
		public static string MAIN_ACTION_INCORRECTREGISTERNUMBER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.MAIN_ACTION_INCORRECTREGISTERNUMBER_MESSAGE;
			}
		}
		/// <summary>
		/// This entry and MAIN_ACTION_DATABASEINACCESSIBLE_MESSAGE, below, are distinct resource
		/// members; callers choose between them, and this class does not.
		/// </summary>
		public static string MAIN_ACTION_DATABASEUNAVAIABLE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.MAIN_ACTION_DATABASEUNAVAIABLE_MESSAGE;
			}
		}
		public static string MAIN_ACTION_MORETHENONEREGISTERUSENUMBER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.MAIN_ACTION_MORETHENONEREGISTERUSENUMBER_MESSAGE;
			}
		}
		public static string MAIN_ACTION_DATABASEINACCESSIBLE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.MAIN_ACTION_DATABASEINACCESSIBLE_MESSAGE;
			}
		}

		/// <summary>
		/// The three lost-connection entries are separate members. Any wording that ties them
		/// together, such as a shared count or phrase, has to be kept consistent in the resource
		/// texts themselves.
		/// </summary>
		public static string MAIN_ACTION_DATABASELOSTCONNECTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.MAIN_ACTION_DATABASELOSTCONNECTION_MESSAGE;
			}
		}
		public static string MAIN_ACTION_DATABASELOSTCONNECTION_RECONNECTATTEMPTS_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.MAIN_ACTION_DATABASELOSTCONNECTION_RECONNECTATTEMPTS_MESSAGE;
			}
		}
		public static string MAIN_ACTION_DATABASELOSTCONNECTION_RECONNECTING_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.MAIN_ACTION_DATABASELOSTCONNECTION_RECONNECTING_MESSAGE;
			}
		}
		/// <summary>
		/// Four parallel DASHBOARD entries follow, one per name variant (WO, LAYAWAY, BO, QUOTE).
		/// Each reads its own member, so the texts can drift apart unless they are edited together.
		/// </summary>
		public static string DASHBOARD_ACTION_WOEXPIREDDOYOUWANTCREATENEW_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.DASHBOARD_ACTION_WOEXPIREDDOYOUWANTCREATENEW_MESSAGE;
			}
		}
		public static string DASHBOARD_ACTION_LAYAWAYEXPIREDDOYOUWANTCREATENEW_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.DASHBOARD_ACTION_LAYAWAYEXPIREDDOYOUWANTCREATENEW_MESSAGE;
			}
		}
		public static string DASHBOARD_ACTION_BOEXPIREDDOYOUWANTCREATENEW_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.DASHBOARD_ACTION_BOEXPIREDDOYOUWANTCREATENEW_MESSAGE;
			}
		}
		public static string DASHBOARD_ACTION_QUOTEEXPIREDDOYOUWANTCREATENEW_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.DASHBOARD_ACTION_QUOTEEXPIREDDOYOUWANTCREATENEW_MESSAGE;
			}
		}
		/// <summary>
		/// The RECEIPT_ACTION run begins here and continues past the ERECEIPT entries further down.
		/// Its names end in either _MESSAGE or _PROMPT, and both kinds are forwarded the same way.
		/// </summary>
		public static string RECEIPT_ACTION_ERRORINITIALIZINGRECEIPTPRINTSERVICE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_ERRORINITIALIZINGRECEIPTPRINTSERVICE_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_ERRORGETTINGRECEIPTHTMLCONTENT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_ERRORGETTINGRECEIPTHTMLCONTENT_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_ERRORGETTINGXMLRECEIPT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_ERRORGETTINGXMLRECEIPT_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_ONPRINTER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_ONPRINTER_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_PRINTARECEIPT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PRINTARECEIPT_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_PRINTAGIFT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PRINTAGIFT_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_SETTINGSTOACCESSPRINTERARENOTVALID_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_SETTINGSTOACCESSPRINTERARENOTVALID_MESSAGE;
			}
		}
		/// <summary>
		/// RECEIPT_ACTION_CANNOTFINDPRINTER_PROMPT and RECEIPT_ACTION_PRINTERNOTFOUND_PROMPT,
		/// further down, are two separate resource members.
		/// </summary>
		public static string RECEIPT_ACTION_CANNOTFINDPRINTER_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_CANNOTFINDPRINTER_PROMPT;
			}
		}
		public static string RECEIPT_ACTION_PRINTEROUTOFPAPER_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PRINTEROUTOFPAPER_PROMPT;
			}
		}
		public static string RECEIPT_ACTION_ERRORCREATINGHTMHEADER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_ERRORCREATINGHTMHEADER_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_IFCONDITIONFAILED_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_IFCONDITIONFAILED_MESSAGE;
			}
		}
		/// <summary>
		/// This receipt conversion text and the LOCALIZATIONHELPER conversion text on the next
		/// property are distinct resource members, despite their matching endings.
		/// </summary>
		public static string RECEIPT_ACTION_UNABLECONVERTVALUE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_UNABLECONVERTVALUE_MESSAGE;
			}
		}
		/// <summary>
		/// This is the only LOCALIZATIONHELPER-prefixed member. It is declared among the receipt
		/// entries, but it reads its own resource member.
		/// </summary>
		public static string LOCALIZATIONHELPER_ACTION_UNABLECONVERTVALUE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.LOCALIZATIONHELPER_ACTION_UNABLECONVERTVALUE_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_UNKNOWFACTORYTYPE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_UNKNOWFACTORYTYPE_MESSAGE;
			}
		}
		/// <summary>
		/// The window printer and the two numbered receipt printer entries are separate members.
		/// Their declaration order (2 before 1) does not matter to callers.
		/// </summary>
		public static string RECEIPT_ACTION_WINDOWPRINTER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_WINDOWPRINTER_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_RECEIPTPRINTER2_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_RECEIPTPRINTER2_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_RECEIPTPRINTER1_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_RECEIPTPRINTER1_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_PAYOUT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PAYOUT_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_DROP_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_DROP_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_VOID_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_VOID_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_SALESRECEIPT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_SALESRECEIPT_MESSAGE;
			}
		}
		/// <summary>
		/// The resource member is read exactly as spelled here, so a search for the property name
		/// also finds its resource key.
		/// </summary>
		public static string RECEIPT_ACTION_ERRORBUILDINGRECEIPTFROMTEMPLAGE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_ERRORBUILDINGRECEIPTFROMTEMPLAGE_MESSAGE;
			}
		}
		/// <summary>
		/// This is a separate entry from RECEIPT_ACTION_CANNOTFINDPRINTER_PROMPT above; callers
		/// select one or the other.
		/// </summary>
		public static string RECEIPT_ACTION_PRINTERNOTFOUND_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PRINTERNOTFOUND_PROMPT;
			}
		}
		public static string RECEIPT_ACTION_PRINTER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PRINTER_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_SETELEMENTPARSEERROR_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_SETELEMENTPARSEERROR_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_CANNOTEVALUATEWIDTH_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_CANNOTEVALUATEWIDTH_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_UNKHOWNXMLTAG_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_UNKHOWNXMLTAG_MESSAGE;
			}
		}
		/// <summary>
		/// This getter returns the resource text unchanged. Any page numbers or counts are not
		/// inserted here, so callers would have to format them in afterwards.
		/// </summary>
		public static string RECEIPT_ACTION_CONTINUEDONNEXTPAGE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_CONTINUEDONNEXTPAGE_MESSAGE;
			}
		}

		/// <summary>
		/// Both ERECEIPT entries interrupt the RECEIPT run. Lookup is by name, so placing them here
		/// has no effect.
		/// </summary>
		public static string ERECEIPT_ACTION_UNABLETOSEND_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ERECEIPT_ACTION_UNABLETOSEND_MESSAGE;
			}

		}
		public static string ERECEIPT_ACTION_ERECEIPTISNOTCONFIGURED_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.ERECEIPT_ACTION_ERECEIPTISNOTCONFIGURED_PROMPT;
			}
		}
		/// <summary>
		/// The RECEIPT_ACTION run resumes after the two ERECEIPT entries.
		/// </summary>
		public static string RECEIPT_ACTION_PRINTERISMISSING_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PRINTERISMISSING_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_RENDERHEADERERROR_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_RENDERHEADERERROR_MESSAGE;
			}
		}
		/// <summary>
		/// The TRANSACTION_ACTION run begins here. It is the largest group in the class and is
		/// broken only by a few other prefixes.
		/// </summary>
		public static string TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE;
			}
		}
		/// <summary>
		/// The over/short and maximum-discount entries come as percent and amount pairs, each
		/// reading its own member.
		/// </summary>
		public static string TRANSACTION_ACTION_MAXOVERSHORTPERCENT_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_MAXOVERSHORTPERCENT_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_MAXOVERSHORTAMOUNT_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_MAXOVERSHORTAMOUNT_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_MAXIMUMDISCOUNTAMOUNT_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_MAXIMUMDISCOUNTAMOUNT_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_MAXIMUMDISCOUNTPERCENT_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_MAXIMUMDISCOUNTPERCENT_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_PERFORMABLINDCLOSEOUT_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_PERFORMABLINDCLOSEOUT_PROMPT;
			}
		}
		/// <summary>
		/// The already-entered closing and opening entries come just before four not-entered
		/// entries. Those four split into a plain pair and a CLOSEBATCH pair, giving six separate
		/// resource members in this stretch.
		/// </summary>
		public static string TRANSACTION_ACTION_CLOSINGAMOUNTALREADYENTERED_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CLOSINGAMOUNTALREADYENTERED_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_OPENINGAMOUNTALREADYENTERD_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_OPENINGAMOUNTALREADYENTERD_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_RECEIPTTEMPLATEMISSING_PROMPT;
			}
		}
		/// <summary>
		/// The CLOSEBATCH variants here and the plain variants below are distinct resource members.
		/// Changing one of them does not change the other.
		/// </summary>
		public static string TRANSACTION_ACTION_CLOSINGAMOUNTSHAVENOTBEENENTEREDCLOSEBATCH_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CLOSINGAMOUNTSHAVENOTBEENENTEREDCLOSEBATCH_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_OPENINGAMOUNTSHAVENOTBEENENTEREDCLOSEBATCH_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_OPENINGAMOUNTSHAVENOTBEENENTEREDCLOSEBATCH_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_CLOSINGAMOUNTSHAVENOTBEENENTERED_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CLOSINGAMOUNTSHAVENOTBEENENTERED_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_OPENINGAMOUNTSHAVENOTBEENENTERED_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_OPENINGAMOUNTSHAVENOTBEENENTERED_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTCLOSEBATCH_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTCLOSEBATCH_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVECUSTOMER_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVECUSTOMER_PROMPT;
			}
		}
		/// <summary>
		/// The three CANNOTAPPLYDISCOUNTFOR entries and the CANNOTAPPLYDISCOUNTONCURRENTITEM entry
		/// are four separate members.
		/// </summary>
		public static string TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORITEM_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORITEM_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORALLITEMS_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTFORALLITEMS_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTONCURRENTITEM_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTAPPLYDISCOUNTONCURRENTITEM_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTDELETEITEMBYENTEREDILC_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTDELETEITEMBYENTEREDILC_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTDELETETHISITEM_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTDELETETHISITEM_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTCLEARALLITEM_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTCLEARALLITEM_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTINCREASEITEMQUANTITY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTINCREASEITEMQUANTITY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTDECREASEINTEMQUANTITY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTDECREASEINTEMQUANTITY_MESSAGE;
			}
		}
		/// <summary>
		/// This is the only entry in this run whose name states a numeric rule. The rule itself is
		/// not enforced here; this property only returns text.
		/// </summary>
		public static string TRANSACTION_ACTION_QUANTITYMUSTBEGREATERTHANOREQUALZERO_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_QUANTITYMUSTBEGREATERTHANOREQUALZERO_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTCHANGEITEMQUANTITY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTCHANGEITEMQUANTITY_MESSAGE;
			}
		}
		/// <summary>
		/// This entry and EVALUATION_ONESERIALIZEDITEMPERLINE, next, read two different resource
		/// members even though their names share the same stem.
		/// </summary>
		public static string TRANSACTION_ACTION_ONESERIALIZEDITEMPERLINE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_ONESERIALIZEDITEMPERLINE_MESSAGE;
			}
		}

		/// <summary>
		/// This is the only EVALUATION-prefixed member in the class.
		/// </summary>
		public static string EVALUATION_ONESERIALIZEDITEMPERLINE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.EVALUATION_ONESERIALIZEDITEMPERLINE;
			}
		}
		/// <summary>
		/// The lower-bound and upper-bound price entries are separated by the out-of-stock entry
		/// but form a matching pair of members.
		/// </summary>
		public static string TRANSACTION_ACTION_PRICEBELOWLOWERBOUND_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_PRICEBELOWLOWERBOUND_PROMPT;
			}
		}
		/// <summary>
		/// This name ends in _ERROR, unlike the _MESSAGE and _PROMPT names around it. It is
		/// forwarded the same way, and it is separate from
		/// ITEM_ACTION_OUTOFSTOCKITEMNOTALLOWED_PROMPT.
		/// </summary>
		public static string TRANSACTION_ACTION_ITEMOUTOFSTOCK_ERROR
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_ITEMOUTOFSTOCK_ERROR;
			}
		}
		public static string TRANSACTION_ACTION_PRICEABOVEUPPERBOUND_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_PRICEABOVEUPPERBOUND_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTADDITEMINTOTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTADDITEMINTOTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DESTINATIONTAXNOTFOUND_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DESTINATIONTAXNOTFOUND_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_SECURITYMODELISNULLORCANNOTGET_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_SECURITYMODELISNULLORCANNOTGET_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTCLEARTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTCLEARTRANSACTION_MESSAGE;
			}
		}

		public static string TRANSACTION_ACTION_INVALIDPARAMETERS_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_INVALIDPARAMETERS_PROMPT;
			}
		}

		public static string TRANSACTION_ACTION_TRANSACTIONNOTINITIALIZED_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_TRANSACTIONNOTINITIALIZED_MESSAGE;
			}
		}

		/// <summary>
		/// The cash payout and cash drop entries here are separate from
		/// RECEIPT_ACTION_PAYOUT_MESSAGE and RECEIPT_ACTION_DROP_MESSAGE, and also from
		/// REASONCODE_ACTION_PAYOUT_MESSAGE and REASONCODE_ACTION_DROP_MESSAGE.
		/// </summary>
		public static string TRANSACTION_ACTION_ENTERCASHPAYOUT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_ENTERCASHPAYOUT_MESSAGE;
			}
		}

		public static string TRANSACTION_ACTION_ENTERCASHDROP_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_ENTERCASHDROP_MESSAGE;
			}
		}

		public static string TRANSACTION_ACTION_CUSTOMERREQUIREFORTHISTRANSACTION_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CUSTOMERREQUIREFORTHISTRANSACTION_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_ENTRIESDOESNOTHAVESALEREP_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_ENTRIESDOESNOTHAVESALEREP_PROMPT;
			}
		}
		/// <summary>
		/// The floor-limit and return-limit entries are separate members. The limit values
		/// themselves are not kept in this class.
		/// </summary>
		public static string TRANSACTION_ACTION_PAYMENTLARGERTHANFLOORLIMIT_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_PAYMENTLARGERTHANFLOORLIMIT_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_PAYMENTLARGERTHANRETURNLIMIT_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_PAYMENTLARGERTHANRETURNLIMIT_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTPOSTTRANSACTIONERRORDETAIL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTPOSTTRANSACTIONERRORDETAIL_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTPOSTTHISTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTPOSTTHISTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANCELPOSTING_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANCELPOSTING_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CLOSEAPPLICATION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CLOSEAPPLICATION_MESSAGE;
			}
		}
		/// <summary>
		/// Five CANCEL entries follow (transaction, quote, backorder, layaway, workorder), each
		/// reading its own resource member.
		/// </summary>
		public static string TRANSACTION_ACTION_CANCELTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANCELTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANCELQUOTE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANCELQUOTE_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANCELBACKORDER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANCELBACKORDER_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANCELLAYAWAY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANCELLAYAWAY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANCELWORKORDER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANCELWORKORDER_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTPOSTTHISNOTENDERTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTPOSTTHISNOTENDERTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_TRANSACTIONCOMPLETED_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_TRANSACTIONCOMPLETED_MESSAGE;
			}
		}
		public static string RECEIPT_ACTION_PRINTGIFTRECEIPTMUSTSELECTUPDATEDTEMPLATE_PROMPT
		{
			get
			{

				return SelneRia.POS.Resources.Strings.RECEIPT_ACTION_PRINTGIFTRECEIPTMUSTSELECTUPDATEDTEMPLATE_PROMPT;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEINVENTORYOFFLINE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEINVENTORYOFFLINE_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEINVENTORYTRANSFERLOG_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEINVENTORYTRANSFERLOG_MESSAGE;
			}
		}
		/// <summary>
		/// A run of DONOTHAVEPERMISSION entries starts here. More appear further down, including
		/// the exit, abort and pricing entries; all are separate members.
		/// </summary>
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONPERFORMNOSALE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONPERFORMNOSALE_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOVIEWOREDITCUSTOMER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOVIEWOREDITCUSTOMER_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOSELLTOEMPLOYEESWITHDISCOUNTS_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOSELLTOEMPLOYEESWITHDISCOUNTS_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONDROPORPAYOUT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONDROPORPAYOUT_MESSAGE;
			}
		}
		/// <summary>
		/// This name has HOLD in the place where the surrounding names have ACTION. It is forwarded
		/// in the same way.
		/// </summary>
		public static string TRANSACTION_HOLD_NOTEXIST_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_HOLD_NOTEXIST_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONPLACETRANSACTIONONHOLD_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONPLACETRANSACTIONONHOLD_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONDELETETRANSACTIONENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONDELETETRANSACTIONENTRY_MESSAGE;
			}
		}


		public static string TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE
		{
			get
			{

				// This reads the ORDER_ACTION purchase-history-entry member, so it shows the same
				// text as ORDER_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE. Editing that
				// resource entry changes both properties.
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVETAXENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVETAXENTRY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVETAXTOTALERRORDETAIL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVETAXTOTALERRORDETAIL_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEVOUCHERFORMATNUMBER_MESSAGE
		{
			get
			{

				// This reads the same member as TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE above,
				// so both properties return identical text. No resource member with the
				// voucher-number name is read.
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE;
			}
		}
		/// <summary>
		/// The tender-total and tender-entry entries here have ORDER_ACTION and OFFLINE_ACTION
		/// counterparts further down that read their own members.
		/// </summary>
		public static string TRANSACTION_ACTION_CANNOTTENDERENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTTENDERENTRY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEBATCH_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEBATCH_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEITEMERRORDETAIL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEITEMERRORDETAIL_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEORDERENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEORDERENTRY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVETRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVETRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE;
			}
		}
		/// <summary>
		/// This is separate from ORDER_ACTION_QUOTETOWORKORDER_MESSAGE further down.
		/// </summary>
		public static string TRANSACTION_ACTION_QUOTETOWORKTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_QUOTETOWORKTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEPRUCHASEHISTORY_MESSAGE
		{
			get
			{

				// This reads the same member as
				// TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE, just above. The two
				// property names differ only in letter order, and both return identical text.
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CASHDRAWERNOTAVAILABLE_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CASHDRAWERNOTAVAILABLE_MESSAGE;
			}
		}
		/// <summary>
		/// This is the only CUSTOMER entry before the main CUSTOMER run further down.
		/// </summary>
		public static string CUSTOMER_ACTION_DOYOUWANTCUSTOMERDISCOUNTTOOVERRIDETHETRANSACTIONDISCOUNT_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_DOYOUWANTCUSTOMERDISCOUNTTOOVERRIDETHETRANSACTIONDISCOUNT_MESSAGE;
			}
		}
		/// <summary>
		/// The OFFLINE_ACTION run starts here. Each of its eight entries reads an OFFLINE-named
		/// member that is separate from the similarly named TRANSACTION_ACTION and ORDER_ACTION
		/// members.
		/// </summary>
		public static string OFFLINE_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE;
			}
		}
		public static string OFFLINE_ACTION_CANNOTSAVETENDERENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVETENDERENTRY_MESSAGE;
			}
		}
		public static string OFFLINE_ACTION_CANNOTSAVEBATCH_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVEBATCH_MESSAGE;
			}
		}
		public static string OFFLINE_ACTION_CANNOTSAVETAXTOTAL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVETAXTOTAL_MESSAGE;
			}
		}
		public static string OFFLINE_ACTION_CANNOTSAVETAXENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVETAXENTRY_MESSAGE;
			}
		}
		public static string OFFLINE_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE;
			}
		}
		public static string OFFLINE_ACTION_CANNOTSAVESERIAL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVESERIAL_MESSAGE;
			}
		}
		public static string OFFLINE_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.OFFLINE_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE;
			}
		}
		/// <summary>
		/// The serial and voucher save entries here are distinct from
		/// OFFLINE_ACTION_CANNOTSAVESERIAL_MESSAGE above.
		/// </summary>
		public static string TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEVOUCHER_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEVOUCHER_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEDAILYSALES_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEDAILYSALES_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CANNOTSAVEVOUCHERENTRY_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CANNOTSAVEVOUCHERENTRY_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOEXIT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOEXIT_MESSAGE;
			}
		}

		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSIONABORTTRANSACTION_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSIONABORTTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DONOTHAVEPERMISSION_ACCESSPRICING_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DONOTHAVEPERMISSION_ACCESSPRICING_MESSAGE;
			}
		}

		/// <summary>
		/// This reads its own resource member, not the one read by
		/// GLOBAL_ACTION_CASHIERISNOTLOGGEDINTOTRANSACTION_MESSAGE.
		/// </summary>
		public static string TRANSACTION_ACTION_CASHIERNOTLOGGEDINTOTRANSACTION_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CASHIERNOTLOGGEDINTOTRANSACTION_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_CONFIGURATIONNOTREGISTERED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_CONFIGURATIONNOTREGISTERED_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_SECURITYISNOTREGISTER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_SECURITYISNOTREGISTER_MESSAGE;
			}
		}
		/// <summary>
		/// Both the property and its resource member start with TRANSCTION, so a search for the
		/// TRANSACTION_ prefix will not turn this one up.
		/// </summary>
		public static string TRANSCTION_ACTION_TAXCHANGEREASONCODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSCTION_ACTION_TAXCHANGEREASONCODE_MESSAGE;
			}
		}
		/// <summary>
		/// The return and discount reason-code entries here are separate from the ITEM_ACTION
		/// return and discount code entries further down.
		/// </summary>
		public static string TRANSACTION_ACTION_RETURNREASONCODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_RETURNREASONCODE_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_DISCOUNTREASONCODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_DISCOUNTREASONCODE_MESSAGE;
			}
		}
		/// <summary>
		/// The VAT and TAX entries are two separate members. Which one is shown is decided by
		/// callers, not here.
		/// </summary>
		public static string TRANSACTION_ACTION_VAT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_VAT_MESSAGE;
			}
		}
		public static string TRANSACTION_ACTION_TAX_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACTION_TAX_MESSAGE;
			}
		}

		public static string PAYMENT_ACTION_CANNOTADDTENDERAMMOUTN_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_CANNOTADDTENDERAMMOUTN_MESSAGE;
			}
		}
		/// <summary>
		/// These two PROMPT entries are separate from PAYMENT_ACTION_DEPOSITAPPLIED_MESSAGE and
		/// PAYMENT_ACTION_DEPOSITREFUND_MESSAGE further down.
		/// </summary>
		public static string PAYMENT_ACTION_CUSTOMERDEPOSITAPPLIEDTOPURCHASE_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_CUSTOMERDEPOSITAPPLIEDTOPURCHASE_PROMPT;
			}
		}
		public static string PAYMENT_ACTION_CUSTOMERSHOULDRECEIVEDEPOSITREFUND_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_CUSTOMERSHOULDRECEIVEDEPOSITREFUND_PROMPT;
			}
		}
		/// <summary>
		/// The BATCH entries are split by the two TENDER_ACTION entries that follow; the BATCH run
		/// resumes after them.
		/// </summary>
		public static string BATCH_ACTION_WANTTOCLOSEBATCH_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.BATCH_ACTION_WANTTOCLOSEBATCH_PROMPT;
			}
		}

		public static string TENDER_ACTION_OVERTENDERINGONISNOTALLOWED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_ACTION_OVERTENDERINGONISNOTALLOWED_MESSAGE;
			}
		}
		public static string TENDER_ACTION_EXCEEDSTHEMAXIMUMAMOUNTALLOWED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_ACTION_EXCEEDSTHEMAXIMUMAMOUNTALLOWED_MESSAGE;
			}
		}
		public static string BATCH_ACTION_DONOTHAVEPERMISSIONBLINDCLOSEOUT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.BATCH_ACTION_DONOTHAVEPERMISSIONBLINDCLOSEOUT_MESSAGE;
			}
		}
		public static string BATCH_ACTION_DONOTHAVEPERMISSIONOPENINGAMOUNT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.BATCH_ACTION_DONOTHAVEPERMISSIONOPENINGAMOUNT_MESSAGE;
			}
		}
		public static string BATCH_ACTION_DONOTHAVEPERMISSIONCLOSINGAMOUNT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.BATCH_ACTION_DONOTHAVEPERMISSIONCLOSINGAMOUNT_MESSAGE;
			}
		}

		/// <summary>
		/// The two BATCH title entries end in _TITLE and are forwarded like every other property
		/// here.
		/// </summary>
		public static string BATCH_ACTION_STOREOPERATIONPOS_TITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.BATCH_ACTION_STOREOPERATIONPOS_TITLE;
			}
		}

		public static string BATCH_ACTION_BLINDCLOSEOUT_TITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.BATCH_ACTION_BLINDCLOSEOUT_TITLE;
			}
		}
		/// <summary>
		/// The REASONCODE_ACTION run follows. Its inventory transfer and return entries are
		/// separate from ITEM_ACTION_RETURNOFFLINECODE_MESSAGE.
		/// </summary>
		public static string REASONCODE_ACTION_NOREASONCODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_NOREASONCODE_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_PAYOUT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_PAYOUT_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_DROP_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_DROP_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_ACCOUNTADJUSTMENT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_ACCOUNTADJUSTMENT_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_TAXCHANGE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_TAXCHANGE_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_NOSALE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_NOSALE_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_INVENTORYTRANSFERFROMMAINTOFFLINE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_INVENTORYTRANSFERFROMMAINTOFFLINE_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_RETURNTOOFFLINEINVENTORY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_RETURNTOOFFLINEINVENTORY_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_RETURNTOMAININVENTORY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_RETURNTOMAININVENTORY_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_INVENTORYMANUALADJUSTMENT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_INVENTORYMANUALADJUSTMENT_MESSAGE;
			}
		}
		public static string REASONCODE_ACTION_CUSTOMERDISCOUNT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_CUSTOMERDISCOUNT_MESSAGE;
			}
		}
		/// <summary>
		/// The main CUSTOMER_ACTION run starts here.
		/// </summary>
		public static string CUSTOMER_ACTION_SELECTCUSTOMERTOEDIT_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_SELECTCUSTOMERTOEDIT_PROMPT;
			}
		}
		public static string CUSTOMER_ACTION_EDITCUSTOMERWIZARD_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_EDITCUSTOMERWIZARD_MESSAGE;
			}
		}
		public static string CUSTOMER_ACTION_CREATENEWCUSTOMERWIZARD_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_CREATENEWCUSTOMERWIZARD_MESSAGE;
			}
		}
		public static string CUSTOMER_ACTION_ACCOUNTNUMBERNULLOREMPTY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_ACCOUNTNUMBERNULLOREMPTY_MESSAGE;
			}
		}
		public static string CUSTOMER_ACTION_SELECTSHIPPINGADDRESS_WITHOUTCUSTOMER_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_SELECTSHIPPINGADDRESS_WITHOUTCUSTOMER_PROMPT;
			}
		}
		public static string CUSTOMER_ACTION_ALIASDUPLICATED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_ALIASDUPLICATED_MESSAGE;
			}
		}
		public static string CUSTOMER_ACTION_FIELDMUSTNOTBEBLANKORCONTAINONLYSPACES_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_FIELDMUSTNOTBEBLANKORCONTAINONLYSPACES_MESSAGE;
			}
		}
		public static string CUSTOMER_ACTION_USEEXISTINGBILLINGINFORMATION_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_USEEXISTINGBILLINGINFORMATION_MESSAGE;
			}
		}
		/// <summary>
		/// This name has no _MESSAGE or _PROMPT ending; callers reference it exactly as written.
		/// </summary>
		public static string CUSTOMER_ACTION_CLEARCURRENTSEARCH
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CUSTOMER_ACTION_CLEARCURRENTSEARCH;
			}
		}
		/// <summary>
		/// The fixed-amount, combination-format and parse entries are three separate members. The
		/// format they describe is not checked in this class.
		/// </summary>
		public static string PAYMENT_ACTION_CANTENDERFIXEDAMOUNTNULLOREMPTYPARAMETER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_CANTENDERFIXEDAMOUNTNULLOREMPTYPARAMETER_MESSAGE;
			}
		}
		public static string PAYMENT_ACTION_COMBINATIONPARAMETERHAVETOFORMATASTENDERCODEAMOUNT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_COMBINATIONPARAMETERHAVETOFORMATASTENDERCODEAMOUNT_MESSAGE;
			}
		}
		public static string PAYMENT_ACTION_CANNOTPARSEAMOUNTTONUMERICVALUE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_CANNOTPARSEAMOUNTTONUMERICVALUE_MESSAGE;
			}
		}
		public static string PAYMENT_ACTION_DONOTHAVEPRIVILEGEPOSTANEMPTYTRANSACTION_MESSAGE
		{
			get
			{

				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_DONOTHAVEPRIVILEGEPOSTANEMPTYTRANSACTION_MESSAGE;
			}
		}






		/// <summary>
		/// These sit after a stretch of blank lines; the gap has no effect on the class.
		/// </summary>
		public static string PAYMENT_ACTION_DEPOSITAPPLIED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_DEPOSITAPPLIED_MESSAGE;
			}
		}

		public static string PAYMENT_ACTION_DEPOSITREFUND_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PAYMENT_ACTION_DEPOSITREFUND_MESSAGE;
			}
		}
		/// <summary>
		/// This is the only SEQUENTIALPAYMENT-prefixed member.
		/// </summary>
		public static string SEQUENTIALPAYMENT_ERROR_CANTCLOSETENDER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SEQUENTIALPAYMENT_ERROR_CANTCLOSETENDER_MESSAGE;
			}
		}
		/// <summary>
		/// The ITEM_ACTION run starts here and continues, with ITEMTAX entries mixed in, until the
		/// ITEMTYPE group.
		/// </summary>
		public static string ITEM_ACTION_ILCISNULLOREMPTY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_ILCISNULLOREMPTY_MESSAGE;
			}
		}
		public static string ITEM_ACTION_SUBSTITUTESFOR_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SUBSTITUTESFOR_MESSAGE;
			}
		}
		public static string ITEM_ACTION_OUTOFSTOCKITEMNOTALLOWED_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_OUTOFSTOCKITEMNOTALLOWED_PROMPT;
			}
		}
		public static string ITEM_ACTION_NOTALLOWED_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_NOTALLOWED_PROMPT;
			}
		}
		/// <summary>
		/// The not-found and duplicated serial number entries are separate from
		/// ITEM_ACTION_SNDUPLICATE_MESSAGE further down.
		/// </summary>
		public static string ITEM_ACTION_SERIALNUMBERNOTFOUNT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SERIALNUMBERNOTFOUNT_MESSAGE;
			}
		}
		public static string ITEM_ACTION_SERIALNUMBERDUPLICATED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SERIALNUMBERDUPLICATED_MESSAGE;
			}
		}
		public static string ITEM_ACTION_DOESNOTALLOWSERIALNUMBERCREATION_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_DOESNOTALLOWSERIALNUMBERCREATION_PROMPT;
			}
		}
		public static string ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SERIALNUMBERALREADYSOLD_PROMPT;
			}
		}
		public static string ITEM_ACTION_SERIAL_ERROR_ONRETURNNOTSOLD_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SERIAL_ERROR_ONRETURNNOTSOLD_PROMPT;
			}
		}
		public static string ITEM_ACTION_VOUCHERNUMBER_ADDMONEY_PROMPT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_VOUCHERNUMBER_ADDMONEY_PROMPT;
			}
		}
		public static string ITEM_ACTION_SNDUPLICATE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SNDUPLICATE_MESSAGE;
			}
		}
		/// <summary>
		/// The three blank-serial entries are declared 3, 2, 1. Each reads its own member, and the
		/// order has no effect.
		/// </summary>
		public static string ITEM_ACTION_SN3CANNOTBEBLANK_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SN3CANNOTBEBLANK_MESSAGE;
			}
		}
		public static string ITEM_ACTION_SN2CANNOTBEBLANK_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SN2CANNOTBEBLANK_MESSAGE;
			}
		}
		public static string ITEM_ACTION_SN1CANNOTBEBLANK_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SN1CANNOTBEBLANK_MESSAGE;
			}
		}
		public static string ITEM_ACTION_SN_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_SN_MESSAGE;
			}
		}
		public static string ITEM_ACTION_NUMBER
		{
			get
			{
				// The resource member read here is named ITEM_ACTION_NUMBERE, which is not the
				// property's name. A search for the property name in the resources will not find
				// its text.
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_NUMBERE;
			}
		}
		public static string ITEM_ACTION_EXPIRATIONDATE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_EXPIRATIONDATE;
			}
		}
		public static string ITEM_ACTION_TAXCHANGECODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_TAXCHANGECODE_MESSAGE;
			}
		}
		public static string ITEM_ACTION_RETURNCODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_RETURNCODE_MESSAGE;
			}
		}
		public static string ITEM_ACTION_RETURNOFFLINECODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_RETURNOFFLINECODE_MESSAGE;
			}
		}
		public static string ITEM_ACTION_DISCOUNTCODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_DISCOUNTCODE_MESSAGE;
			}
		}
		/// <summary>
		/// The ITEMTAX entries are mixed into the ITEM_ACTION run and read their own ITEMTAX
		/// members.
		/// </summary>
		public static string ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE;
			}
		}
		public static string ITEM_ACTION_REASONCODE_DESCRIPTION_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_REASONCODE_DESCRIPTION_MESSAGE;
			}
		}
		public static string ITEMTAX_ACTION_NOTAX_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTAX_ACTION_NOTAX_MESSAGE;
			}
		}
		/// <summary>
		/// ITEMTAX_ACTION_NOTAX_MESSAGE and ITEMTAX_ACTION_NONE_MESSAGE are separate members, so
		/// each can carry different wording.
		/// </summary>
		public static string ITEMTAX_ACTION_NONE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTAX_ACTION_NONE_MESSAGE;
			}
		}
		public static string ITEM_ACTION_CHANGEWILLBELOST_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_CHANGEWILLBELOST_MESSAGE;
			}
		}
		public static string ITEM_ACTION_DONOTHAVEPRIVILEGETODELETETRANSACTIONENTRIES_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_DONOTHAVEPRIVILEGETODELETETRANSACTIONENTRIES_MESSAGE;
			}
		}
		public static string ITEM_ACTION_ITEMCOUNTMORETHANONE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_ITEMCOUNTMORETHANONE_MESSAGE;
			}
		}
		public static string ITEM_ACTION_QTY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_ACTION_QTY_MESSAGE;
			}
		}
		/// <summary>
		/// Eleven ITEMTYPE entries follow. Nothing in this class links them to item type values;
		/// any such mapping is done by callers.
		/// </summary>
		public static string ITEMTYPE_STANDARD_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_STANDARD_MESAGE;
			}
		}
		public static string ITEMTYPE_SERIALIZED_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_SERIALIZED_MESAGE;
			}
		}
		public static string ITEMTYPE_MATRIX_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_MATRIX_MESAGE;
			}
		}
		public static string ITEMTYPE_KIT_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_KIT_MESAGE;
			}
		}
		public static string ITEMTYPE_LOTMATRIX_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_LOTMATRIX_MESAGE;
			}
		}
		public static string ITEMTYPE_GASOLINE_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_GASOLINE_MESAGE;
			}
		}
		public static string ITEMTYPE_WEIGHED_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_WEIGHED_MESAGE;
			}
		}
		public static string ITEMTYPE_NONINVENTORY_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_NONINVENTORY_MESAGE;
			}
		}
		public static string ITEMTYPE_ASSEMBLY_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_ASSEMBLY_MESAGE;
			}
		}
		public static string ITEMTYPE_VOUCHER_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_VOUCHER_MESAGE;
			}
		}
		public static string ITEMTYPE_CHARGE_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEMTYPE_CHARGE_MESAGE;
			}
		}
		/// <summary>
		/// The SECURITY_ACTION run starts here.
		/// </summary>
		public static string SECURITY_ACTION_USERNOTFOUND_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_USERNOTFOUND_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDINCORRECT_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_LOGONEXCEEDED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_LOGONEXCEEDED_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDPOLICYFAIL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDPOLICYFAIL_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_CANNOTUPDATECASHIER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_CANNOTUPDATECASHIER_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_CANNOTUPDATEPASSWORD_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_CANNOTUPDATEPASSWORD_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_CASHIERNOTEXISTINDATABASE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_CASHIERNOTEXISTINDATABASE_MESSAGE;
			}
		}
		/// <summary>
		/// The length, uppercase, numeric, special-character and previous-password entries are five
		/// separate texts. The rules they name are not enforced in this class, and any limit such
		/// as a minimum length is not stored here.
		/// </summary>
		public static string SECURITY_ACTION_PASSWORDMINIMUMLENGTH_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDMINIMUMLENGTH_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDMUSTHAVEUPPERCASE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDMUSTHAVEUPPERCASE_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDMUSTHAVENUMERIC_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDMUSTHAVENUMERIC_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDMUSTHAVESPECIALCHARACTER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDMUSTHAVESPECIALCHARACTER_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDMUSTDIFFERENTFROMPREVIOUSPASSWORD_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDMUSTDIFFERENTFROMPREVIOUSPASSWORD_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_FAILEDLOGONATTEMPTS_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_FAILEDLOGONATTEMPTS_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDWILLFEXPIRE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDWILLFEXPIRE_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDRESETFLAG_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDRESETFLAG_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_CHANGEPASSWORD_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_CHANGEPASSWORD_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_PASSWORDHASFEXPIRED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_PASSWORDHASFEXPIRED_MESSAGE;
			}
		}
		public static string SECURITY_ACTION_SAMECASHIEROVERRIDE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.SECURITY_ACTION_SAMECASHIEROVERRIDE_MESSAGE;
			}
		}
		/// <summary>
		/// The ORDER_ACTION run mirrors many TRANSACTION_ACTION names. Each reads its own ORDER
		/// member, except for the property just below it whose name differs only in letter order.
		/// </summary>
		public static string ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTPOSTORDER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTPOSTORDER_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVETAXTOTAL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVETAXTOTAL_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEITEM_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEITEM_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTTENDERENTRY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTTENDERENTRY_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEBATCH_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEBATCH_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVETAXTOTALERRORDETAIL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVETAXTOTALERRORDETAIL_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVETAXENTRY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVETAXENTRY_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEITEMERRORDETAIL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEITEMERRORDETAIL_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEORDER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEORDER_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE;
			}
		}
		public static string ORDER_ACTION_QUOTETOWORKORDER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_QUOTETOWORKORDER_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTSAVEPRUCHASEHISTORY_MESSAGE
		{
			get
			{
				// This reads the same member as ORDER_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE,
				// just above, so the two properties return identical text.
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE;
			}
		}
		public static string ORDER_ACTION_CANNOTENTERDEPOSITGREATERTHANTOTAL_MESSAGE
		{
			get
			{
				// The property name ends in GREATERTHANTOTAL, but the member it reads ends in
				// GREATERTHANSUBTOTAL. Resource editors and callers therefore see different names
				// for the same text.
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_CANNOTENTERDEPOSITGREATERTHANSUBTOTAL_MESSAGE;
			}
		}
		public static string ORDER_ACTION_ITEM_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_ITEM_MESSAGE;
			}
		}
		public static string ORDER_ACTION_SERIAL_CANNOTCREATE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_SERIAL_CANNOTCREATE;
			}
		}
		/// <summary>
		/// This name has no ACTION segment; it is forwarded the same way.
		/// </summary>
		public static string ITEM_BLOCKSALES_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ITEM_BLOCKSALES_MESSAGE;
			}
		}

		/// <summary>
		/// The three FOODSTAMP entries and the voucher-on-voucher entry are separate members. Any
		/// tender rules they describe are applied outside this class.
		/// </summary>
		public static string TENDER_FOODSTAMP_TENDERLIMIT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_FOODSTAMP_TENDERLIMIT;
			}
		}
		public static string TENDER_FOODSTAMP_SHOULDBEENTERFIRST
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_FOODSTAMP_SHOULDBEENTERFIRST;
			}
		}
		public static string TENDER_FOODSTAMP_CANTUSEFORNONEFOODSTAMPITEM
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_FOODSTAMP_CANTUSEFORNONEFOODSTAMPITEM;
			}
		}
		public static string TENDER_VOUCHER_CANTUSEVOUCHERTOPAYVOUCHER
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_VOUCHER_CANTUSEVOUCHERTOPAYVOUCHER;
			}
		}
		/// <summary>
		/// The two COLUMNHEADER entries return header text; nothing here binds them to a grid.
		/// </summary>
		public static string TENDER_AMOUNT_COLUMNHEADER
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_AMOUNT_COLUMNHEADER;
			}
		}
		public static string TENDER_REFUND_COLUMNHEADER
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_REFUND_COLUMNHEADER;
			}
		}
		public static string TENDER_ACTION_CLOSINGAMOUNTS_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_ACTION_CLOSINGAMOUNTS_MESSAGE;
			}
		}
		public static string TENDER_ACTION_OPENINGAMOUNTS_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_ACTION_OPENINGAMOUNTS_MESSAGE;
			}
		}
		public static string TENDER_ACTION_CANNOTFINDTENDER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_ACTION_CANNOTFINDTENDER_MESSAGE;
			}
		}
		public static string TENDER_ACTION_CANNOTFINDTENDERBYCODE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_ACTION_CANNOTFINDTENDERBYCODE_MESSAGE;
			}
		}
		public static string TENDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TENDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE;
			}
		}
		/// <summary>
		/// The PRINT_ACTION entries are three separate permission texts.
		/// </summary>
		public static string PRINT_ACTION_DONOTHAVEPERMISSIONGENERATEZREPORT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PRINT_ACTION_DONOTHAVEPERMISSIONGENERATEZREPORT_MESSAGE;
			}
		}
		public static string PRINT_ACTION_DONOTHAVEPERMISSIONGENERATEZZREPORT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PRINT_ACTION_DONOTHAVEPERMISSIONGENERATEZZREPORT_MESSAGE;
			}
		}
		public static string PRINT_ACTION_DONOTHAVEPERMISSIONVIEWJOURNAL_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.PRINT_ACTION_DONOTHAVEPERMISSIONVIEWJOURNAL_MESSAGE;
			}
		}
		/// <summary>
		/// A run of _CONTROLTITLE entries starts here and continues through the recall titles.
		/// </summary>
		public static string REASONCODE_ACTION_REASONCODEERROR_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REASONCODE_ACTION_REASONCODEERROR_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_ACCOUNTPAYMENT_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_ACCOUNTPAYMENT_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_DROP_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_DROP_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_PAYOUT_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_PAYOUT_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_TENDER_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_TENDER_CONTROLTITLE;
			}
		}
		public static string ORDER_ACTION_PICKUPORDER_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_PICKUPORDER_CONTROLTITLE;
			}
		}

		public static string ORDER_ACTION_DEPOSITPAYMENT_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_ACTION_DEPOSITPAYMENT_CONTROLTITLE;
			}
		}

		public static string ORDER_DEPOSITAPPLIED_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.ORDER_DEPOSITAPPLIED_CONTROLTITLE;
			}
		}

		public static string TRANSACTION_INFORMATION_TRANSACTIONCOMMENT_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_INFORMATION_TRANSACTIONCOMMENT_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_INFORMATION_ORDERCOMMENT_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_INFORMATION_ORDERCOMMENT_CONTROLTITLE;
			}
		}

		/// <summary>
		/// Eight TRANSACTION_RECALL titles follow, each reading its own member.
		/// </summary>
		public static string TRANSACTION_RECALL_TRANSACTIONS_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_TRANSACTIONS_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_SALE_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_SALE_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_FROMHOLD_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_FROMHOLD_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_FORVOID_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_FORVOID_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_FORRETURN_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_FORRETURN_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_BACKORDER_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_BACKORDER_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_QUOTE_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_QUOTE_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_LAYAWAY_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_LAYAWAY_CONTROLTITLE;
			}
		}
		public static string TRANSACTION_RECALL_WORKORDER_CONTROLTITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTION_RECALL_WORKORDER_CONTROLTITLE;
			}
		}
		/// <summary>
		/// The HTTP and HTTPS entries return whatever text the resource holds. This class does not
		/// build or check any address with them.
		/// </summary>
		public static string CONTROL_ACTION_HTTP_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CONTROL_ACTION_HTTP_MESSAGE;
			}
		}
		public static string CONTROL_ACTION_HTTPS_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CONTROL_ACTION_HTTPS_MESSAGE;
			}
		}
		/// <summary>
		/// The CASHDRAWER entries are split by the POLEDISPLAY run and resume after it.
		/// </summary>
		public static string CASHDRAWER_ACTION_CANNOTFINDDEVICENAME_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CASHDRAWER_ACTION_CANNOTFINDDEVICENAME_MESSAGE;
			}
		}
		/// <summary>
		/// The POLEDISPLAY run starts here.
		/// </summary>
		public static string POLEDISPLAY_ACTION_WARNING915_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_WARNING915_MESSAGE;
			}
		}
		public static string POLEDISPLAY_ACTION_WARNING917_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_WARNING917_MESSAGE;
			}
		}
		public static string POLEDISPLAY_ACTION_REGISTERCLOSED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_REGISTERCLOSED_MESSAGE;
			}
		}
		public static string POLEDISPLAY_ACTION_TOTAL_MESAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_TOTAL_MESAGE;
			}
		}
		public static string POLEDISPLAY_ACTION_CHANGE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_CHANGE_MESSAGE;
			}
		}
		public static string POLEDISPLAY_ACTION_TENDERED_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_TENDERED_MESSAGE;
			}
		}
		public static string POLEDISPLAY_ACTION_UNABLECONNECTPOLEDISPLAY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_UNABLECONNECTPOLEDISPLAY_MESSAGE;
			}
		}
		public static string POLEDISPLAY_ACTION_UNABLECONNECTPOLEDISPLAYERROR_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.POLEDISPLAY_ACTION_UNABLECONNECTPOLEDISPLAYERROR_MESSAGE;
			}
		}
		public static string CASHDRAWER_ACTION_WARNINGNOTFOUND_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CASHDRAWER_ACTION_WARNINGNOTFOUND_MESSAGE;
			}
		}
		public static string CASHDRAWER_ACTION_WAITTINGFORDRAWERTOCLOSE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CASHDRAWER_ACTION_WAITTINGFORDRAWERTOCLOSE_MESSAGE;
			}
		}
		public static string CASHDRAWER_ACTION_CANNOTINIT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CASHDRAWER_ACTION_CANNOTINIT_MESSAGE;
			}
		}
		public static string CASHDRAWER_ACTION_OPENCASHDRAWERERROR_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CASHDRAWER_ACTION_OPENCASHDRAWERERROR_MESSAGE;
			}
		}
		public static string CASHDRAWER_ACTION_CLOSECASHDRAWER_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.CASHDRAWER_ACTION_CLOSECASHDRAWER_MESSAGE;
			}
		}
		/// <summary>
		/// The two WEIGHTSCALE entries differ only by the ERROR segment and read separate members.
		/// </summary>
		public static string WEIGHTSCALE_ACTION_CANNOTINITWEIGHTSCALEERROR_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.WEIGHTSCALE_ACTION_CANNOTINITWEIGHTSCALEERROR_MESSAGE;
			}
		}
		public static string WEIGHTSCALE_ACTION_CANNOTINITWEIGHTSCALE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.WEIGHTSCALE_ACTION_CANNOTINITWEIGHTSCALE_MESSAGE;
			}
		}
		public static string DEVICE_DEVICENOTAVAILABLE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.DEVICE_DEVICENOTAVAILABLE_MESSAGE;
			}
		}
		/// <summary>
		/// The two WAM entries are separate members. The weight comparisons they name are not made
		/// here.
		/// </summary>
		public static string WAM_ACTION_OPENTAREWEIGHTLESSTHANMAXIMUMSCALECAPACITY
		{
			get
			{
				return SelneRia.POS.Resources.Strings.WAM_ACTION_OPENTAREWEIGHTLESSTHANMAXIMUMSCALECAPACITY;
			}
		}
		public static string WAM_ACTION_OPENTAREWEIGHTLESSTHANGROSSWEIGHT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.WAM_ACTION_OPENTAREWEIGHTLESSTHANGROSSWEIGHT;
			}
		}
		public static string DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.DISCOUNT_ACTION_PARAMETERCANNOTNULLORISNOTTRANSACTIONITEM_MESSAGE;
			}
		}
		public static string DEVICE_ACTION_OPOSNETNOTAVAILABLE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.DEVICE_ACTION_OPOSNETNOTAVAILABLE_MESSAGE;
			}
		}
		/// <summary>
		/// The two divide-by-zero entries read separate members, so the text shown depends on which
		/// one a caller picks.
		/// </summary>
		public static string DISCOUNT_ACTION_ATTEMPTEDTODIVEDEBYZERO
		{
			get
			{
				return SelneRia.POS.Resources.Strings.DISCOUNT_ACTION_ATTEMPTEDTODIVEDEBYZERO;
			}
		}
		public static string DISCOUNT_ACTION_CANNOTDIVIDEBYZERO
		{
			get
			{
				return SelneRia.POS.Resources.Strings.DISCOUNT_ACTION_CANNOTDIVIDEBYZERO;
			}
		}
		/// <summary>
		/// The TRANSACTIONGRID_CONTEXTMENU labels follow. The three SORT variants come after the
		/// plain SORT label, and each reads its own member.
		/// </summary>
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_ADD
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_ADD;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_EDIT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_EDIT;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_DELETE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_DELETE;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_ASSIGNSALESREP
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_ASSIGNSALESREP;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_APPLYITEMDISCOUNT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_APPLYITEMDISCOUNT;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_TAXCHANGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_TAXCHANGE;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_CHANGEREASONCODE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_CHANGEREASONCODE;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_ASC
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_ASC;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_DESC
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_DESC;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_NONE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_NONE;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_MOVELEFT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_MOVELEFT;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_MOVERIGHT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_MOVERIGHT;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_HIDE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_HIDE;
			}
		}
		public static string TRANSACTIONGRID_CONTEXTMENU_LABEL_RESETDEFAULTLAYOUT
		{
			get
			{
				return SelneRia.POS.Resources.Strings.TRANSACTIONGRID_CONTEXTMENU_LABEL_RESETDEFAULTLAYOUT;
			}
		}
		/// <summary>
		/// This is the only LICENSESETTING-prefixed member.
		/// </summary>
		public static string LICENSESETTING_ACTION_INVALIDORMISSINGLICENSEKEY_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.LICENSESETTING_ACTION_INVALIDORMISSINGLICENSEKEY_MESSAGE;
			}
		}

		/// <summary>
		/// The two APP_ACTION entries are separate from the APP_OFFLINE entries further down.
		/// </summary>
		public static string APP_ACTION_PRIMARYDATABASEISBACKONLINE_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.APP_ACTION_PRIMARYDATABASEISBACKONLINE_MESSAGE;
			}
		}
		public static string APP_ACTION_PRIMARYDATABASEONLINE_TITLE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.APP_ACTION_PRIMARYDATABASEONLINE_TITLE;
			}
		}
		/// <summary>
		/// This is the last ACTION-style entry before the calculation, offline, voucher and reprint
		/// members.
		/// </summary>
		public static string LAYOUTVIEW_ACTION_ERRORINITIALIZINGTHELAYOUT_MESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.LAYOUTVIEW_ACTION_ERRORINITIALIZINGTHELAYOUT_MESSAGE;
			}
		}

		/// <summary>
		/// From here on the getters write Resources.Strings without the SelneRia.POS prefix. C#
		/// resolves that short name by searching outward from SelneRia.POS.Core.Shared, so adding a
		/// type or namespace called Resources under SelneRia.POS.Core would quietly redirect these
		/// getters. The fully qualified getters above would not be affected.
		/// </summary>
		public static string CALCULATIONENGINE_ACTION_ERROR_MESAGE
		{
			get
			{
				// This getter, like every getter before and after it, writes the full
				// SelneRia.POS.Resources.Strings path. Its lookup does not depend on any shorter
				// name being resolved from SelneRia.POS.Core.Shared.
				return SelneRia.POS.Resources.Strings.CALCULATIONENGINE_ACTION_ERROR_MESAGE;
			}
		}

		/// <summary>
		/// The three APP_OFFLINE entries read separate members, including the one whose name ends
		/// in MESSGAE.
		/// </summary>
		public static string APP_OFFLINE_MESSGAE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.APP_OFFLINE_MESSGAE;
			}
		}

		public static string APP_OFFLINE_TERMINAL
		{
			get
			{
				return SelneRia.POS.Resources.Strings.APP_OFFLINE_TERMINAL;
			}
		}

		public static string APP_OFFLINE_ERROR
		{
			get
			{
				return SelneRia.POS.Resources.Strings.APP_OFFLINE_ERROR;
			}
		}

		/// <summary>
		/// The VOUCHER run starts here. The CONFIRM and ERROR entries for a number that was not
		/// found are separate members, and so is VOUCHER_NOTFOUND.
		/// </summary>
		public static string VOUCHER_MESSAGE_INSUFFICIENTBALANCE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_MESSAGE_INSUFFICIENTBALANCE;
			}
		}

		public static string VOUCHER_MESSAGE_CANNOTUSESAMEREDEEMVOUCHER
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_MESSAGE_CANNOTUSESAMEREDEEMVOUCHER;
			}
		}

		public static string VOUCHER_CONFIRM_EXPIREDVOUCHER
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_CONFIRM_EXPIREDVOUCHER;
			}
		}

		public static string VOUCHER_CONFIRM_CREATENEWVOUCHERITEM
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_CONFIRM_CREATENEWVOUCHERITEM;
			}
		}

		public static string VOUCHER_CONFIRM_CREATENOTFOUNDNUMBER
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_CONFIRM_CREATENOTFOUNDNUMBER;
			}
		}

		public static string VOUCHER_ERROR_CREATENOTFOUNDNUMBER
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_ERROR_CREATENOTFOUNDNUMBER;
			}
		}
		public static string VOUCHER_NOTFOUND
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_NOTFOUND;
			}
		}

		/// <summary>
		/// This name has no ACTION segment; it is forwarded like the others.
		/// </summary>
		public static string REPRINT_ERRORMESSAGE
		{
			get
			{
				return SelneRia.POS.Resources.Strings.REPRINT_ERRORMESSAGE;
			}
		}

		public static string VOUCHER_ITEM_NUMBERING_AUTOGENERATED
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_ITEM_NUMBERING_AUTOGENERATED;
			}
		}
		public static string VOUCHER_ITEM_NUMBERING_CASHIERENTERED
		{
			get
			{
				return SelneRia.POS.Resources.Strings.VOUCHER_ITEM_NUMBERING_CASHIERENTERED;
			}
		}

		/// <summary>
		/// These are public static fields, not const and not read-only. Their values are set when
		/// the class initializes and are not copied into callers at compile time, and any code can
		/// reassign them; a new value is seen by every later reader.
		/// </summary>
		public static string PREFERENCE_GRID_SORT = "GridSort";
		public static string PREFERENCE_ITEM_ROLLUP = "ItemRollup";
		public static string PREFERENCE_CUSTOMCONTROL_EXPANDED = "CustomControlExpanded";

		/// <summary>
		/// The customer and task pad preference names follow the same pattern as the three above,
		/// as assignable static fields with literal initial values.
		/// </summary>
		public static string PREFERENCE_CUSTOMER_CUSTOMERATTRIBUTES = "CustomerAttributes";
		public static string PREFERENCE_CUSTOMER_PREVIOUSCUSTOMERSEARCHSTRINGS = "PreviousCustomerSearchStrings";
		public static string PREFERENCE_TASKPAD_WIDTH = "TaskPadWidth";


		#endregion



	}
}
