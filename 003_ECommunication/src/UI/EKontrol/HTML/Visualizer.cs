/*
 * Builds HTML notification bubbles for the results of B2B portal checks, or for a general message,
 * and hands them to an INotificationDisplay. Both public entry points first copy three embedded
 * PNG images into a fixed subfolder of the temp directory, rewriting a file only when it is
 * missing or differs. They then fill an embedded HTML template for each result. Templates hold
 * tokens such as <%Name%> or <%Name:format%>, which FormatObjectHtml replaces with HTML-encoded
 * property values of an anonymous object. Each per-task renderer turns errors and recorded
 * differences into row texts, colours and font weights, plus a header image picked by the worst
 * DifferenceType found. The renderers also add trial-version details from EKontrolModuleSettings
 * to every template.
 */
namespace ECommunication.UI.EKontrol.HTML
{
  using System;
  using System.Text.RegularExpressions;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.IO;
  using System.Reflection;
  using System.Web;
  using VALVIVEX.Tools;
  using ECommunication.EKontrol;
  using ECommunication.EKontrol.AIS;
  using ECommunication.EKontrol.ClientTasks;
  using ECommunication.Properties;

  /// <summary>
  /// HTML vizualizace výsledků operací
  /// </summary>
  internal static class Visualizer
  {
    /// <summary>
    /// CSS colour values for the template's colour tokens: green for matching or informational
    /// rows, yellow for warnings and red for errors.
    /// </summary>
    private const string COLOR_GREEN = "#41ba13";
    private const string COLOR_YELLOW = "#fdd62a";
    private const string COLOR_RED = "#f10808";

    /// <summary>
    /// CSS font-weight values; the renderers use bold for rows whose text starts with "! " and
    /// normal for the rest, with one yellow-warning row in the registration renderer kept normal.
    /// </summary>
    private const string FONT_WEIGHT_NORMAL = "normal";
    private const string FONT_WEIGHT_BOLD = "bold";

    /// <summary>
    /// Podadresař v %Temp%, kde se uloží pozadí vyvolávané k notifikacím
    /// </summary>
    private const string BACKGROUND_IMAGES_SUBDIR = "C1429B3B-0864-4D90-A332-D0A6DA556663";

    /// <summary>
    /// Zobrazí bublinku s chybou v robustním HTML formátu.
    /// </summary>
    public static void ShowCommonMessage(string caption, string message, string hyperlinkUrl, string hyperlinkText, MessageIcon iconType, INotificationDisplay dp)
    {
      // An empty message is rejected the same way as a null one, with ArgumentNullException.
      if (string.IsNullOrEmpty(message))
        throw new ArgumentNullException("message");
      if (dp == null)
        throw new ArgumentNullException("dp");

      // prepare notification background images
      string imagesFolder = Path.Combine(Path.GetTempPath(), BACKGROUND_IMAGES_SUBDIR);
      // CreateDirectory does nothing if the folder already exists; it must run before EnsureFile,
      // because a FileStream cannot create a file in a missing folder.
      Directory.CreateDirectory(imagesFolder);
      // All three images are ensured, not just the one this bubble uses, so whichever header image
      // the template names is present in the folder.
      EnsureFile(imagesFolder, "eK_a.png");
      EnsureFile(imagesFolder, "eK_b.png");
      EnsureFile(imagesFolder, "eK_c.png");

      // The folder path, not an image file path, is passed as backgroundImageUrl; the template
      // gets the file name separately as HeaderImage.
      string htmlResponse = GetCommonMessageHtml(caption, message, hyperlinkUrl, hyperlinkText, imagesFolder, iconType);
      // The last argument here is 1; ShowBubble passes i + 1 for each task position instead.
      dp.ShowMessageBubble(htmlResponse, 10, 1);
    }

    #region GetCommonMessageHtml

    /// <summary>
    /// Picks the header image from the icon type and fills CommonMessage.htm; caption, message and
    /// link are HTML-encoded by FormatObjectHtml.
    /// </summary>
    private static string GetCommonMessageHtml(string caption, string errorMessage, string hyperlinkUrl, string hyperlinkText, string backgroundImageUrl, MessageIcon iconType)
    {
      // With no link text but a URL, the URL itself becomes the visible link text; with neither,
      // the link row is hidden below.
      if (string.IsNullOrEmpty(hyperlinkText) && !string.IsNullOrEmpty(hyperlinkUrl))
        hyperlinkText = hyperlinkUrl;

      string htmlFormat = ReadTemplate("CommonMessage.htm");

      string background = null;
      // The default label falls through to Success, so any MessageIcon value other than Warning or
      // Error gets the Info image (eK_b.png).
      switch (iconType)
      {
        case MessageIcon.Warning:
          background = GetBackgroundImageName(DifferenceType.Warning);
          break;
        case MessageIcon.Error:
          background = GetBackgroundImageName(DifferenceType.Error);
          break;
        default:
        case MessageIcon.Success:
          background = GetBackgroundImageName(DifferenceType.Info);
          break;
      }

      // "hidden" and "inherit" are CSS visibility values; the link row shows only when a URL was
      // given.
      string hyperlinkVisibility = string.IsNullOrEmpty(hyperlinkUrl) ? "hidden" : "inherit";

      string trialVisibility = "hidden";
      string trialText = string.Empty;
      string buyTrialUrl = string.Empty;
      // This trial block is repeated in every renderer: with no TrialVersion the trial section is
      // hidden and its text and order URL stay empty; with an Expiration the date is put into the
      // resource format, otherwise a text without a date is used.
      if (EKontrolModuleSettings.Instance.TrialVersion != null)
      {
        trialVisibility = "inherit";
        buyTrialUrl = EKontrolModuleSettings.Instance.TrialVersion.OrderUrl;
        if (EKontrolModuleSettings.Instance.TrialVersion.Expiration != null)
          trialText = string.Format(Resources.YOU_USE_TRIAL_VERSION_VALID_TO_0, EKontrolModuleSettings.Instance.TrialVersion.Expiration.Value);
        else
          trialText = Resources.YOU_USE_TRIAL_VERSION;
      }

      // Property names must match the template token names exactly; a token with no matching
      // property is left in the HTML unchanged.
      var templateParams = new
      {
        BackgroundImageUrl = backgroundImageUrl.Replace('\\', '/'),
        HeaderImage = background,
        Caption = caption,
        ErrorMessage = errorMessage,
        Visibility = hyperlinkVisibility,
        HyperlinkUrl = hyperlinkUrl,
        HyperlinkText = hyperlinkText,
        TrialVisibility = trialVisibility,
        TrialText = trialText,
        BuyTrialUrl = buyTrialUrl
      };
      return FormatObjectHtml(htmlFormat, templateParams);
    }

    #endregion

    /// <summary>
    /// Zobrazí handle na bublinku s výsledky serverových úloh.
    /// </summary>
    public static void ShowBubble(B2BClientTask[] tasks, INotificationDisplay dp)
    {
      // A null array throws; an empty array only prepares the images and shows no bubble.
      if (tasks == null)
        throw new ArgumentNullException("tasks");
      if (dp == null)
        throw new ArgumentNullException("dp");

      // prepare notification background images
      string imagesFolder = Path.Combine(Path.GetTempPath(), BACKGROUND_IMAGES_SUBDIR);
      Directory.CreateDirectory(imagesFolder);
      EnsureFile(imagesFolder, "eK_a.png");
      EnsureFile(imagesFolder, "eK_b.png");
      EnsureFile(imagesFolder, "eK_c.png");

      // prepare and display notification content
      for (int i = 0; i < tasks.Length; i++)
      {
        // Each task gets its own bubble, numbered by its position in the array.
        var task = tasks[i];
        // Skipped tasks still use up an index, so bubble numbers can have gaps: for tasks [A,
        // skipped, B] the bubbles get 1 and 3.
        if (task is OvereniPoskytnutePeceB2BClientTask)
          continue;

        // An unsupported task type throws ArgumentException here, which ends the loop; bubbles
        // shown for earlier tasks stay shown.
        string htmlResponse = GetResponseAsHTML(task, imagesFolder);
        dp.ShowMessageBubble(htmlResponse, 10, i + 1);
      }
    }

    #region GetResponseAsHTML

    /// <summary>
    /// Dispatches on the runtime type: each cast is tried in order, and the matching typed overload
    /// is chosen at compile time, so this method never calls itself.
    /// </summary>
    private static string GetResponseAsHTML(B2BClientTask task, string backgroundImageUrl)
    {
      var infoRegPojKeKapitaciB2BClientTask = task as InfoRegPojKeKapitaciB2BClientTask;
      if (infoRegPojKeKapitaciB2BClientTask != null)
        return GetResponseAsHTML(infoRegPojKeKapitaciB2BClientTask, backgroundImageUrl);

      var stavPojisteniB2BClientTask = task as stavPojisteniB2BClientTask;
      if (stavPojisteniB2BClientTask != null)
        return GetResponseAsHTML(stavPojisteniB2BClientTask, backgroundImageUrl);

      var stavSmlouvyICPICPPB2BClientTask = task as stavSmlouvyICPICPPB2BClientTask;
      if (stavSmlouvyICPICPPB2BClientTask != null)
        return GetResponseAsHTML(stavSmlouvyICPICPPB2BClientTask, backgroundImageUrl);

      var registracePojistencePZSB2BClientTask = task as RegistracePojistencePZSB2BClientTask;
      if (registracePojistencePZSB2BClientTask != null)
        return GetResponseAsHTML(registracePojistencePZSB2BClientTask, backgroundImageUrl);

      throw new ArgumentException(string.Format("Invalid task type '{0}'", task.GetType().FullName), "task");
    }

    /// <summary>
    /// Vizualizuje výsledky operace stažení a ověření informací o registraci pojištěnce v zúčastněném poskytovateli péče u zdravotní pojišťovny.
    /// </summary>
    /// <param name="task">Instance objektu s vyplněnou vlastností B2BData (RegPojKeKapitaci_OUT)</param>
    /// <param name="backgroundImageUrl">URL cesta k obrázku pozadí notifikace umístěné na disku</param>
    private static string GetResponseAsHTML(InfoRegPojKeKapitaciB2BClientTask task, string backgroundImageUrl)
    {
      if (task == null)
        throw new ArgumentNullException("task");
      if (string.IsNullOrEmpty(backgroundImageUrl))
        throw new ArgumentNullException("backgroundImageUrl");

      // The template is read from the embedded resources on every call; nothing is cached.
      string m_Format = ReadTemplate("InfoKapitaceHTMLOutput.htm");

      string strError = null;

      // Only the first problem found is reported, in this order: a communication error, no
      // response, a status other than OK, and finally a response without registration data.
      if (task.Error != null)
      {
        strError = Resources.ERROR_COMMUNICATING_WITH_PORTAL_B2B_ + " " + task.Error.Message;
      }
      else
      {
        if (task.B2BData == null)
          strError = Resources.NO_RESPONSE_FROM_SERVER_RECEIVED;
        else if (task.B2BData.stavVyrizeniPozadavku !=
                 ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.
                   StavVyrizeniPozadavkuTyp.OK)
          strError = GetStavVyrizeniPozadavkuMessage((int)task.B2BData.stavVyrizeniPozadavku);
        else if (task.B2BData.kapitace == null)
          strError = Resources.SERVER_B2B_RESPONSE_CONTAINS_NO_DATA;
      }

      string strKapMd, strPojAis, strPprAis;
      string clrPojAisC, clrPprAisC;
      string boldPojAisC, boldPprAisC;

      DifferenceType maxDifType;

      // Success path: every row starts green and normal with an Info header, and the difference
      // checks below can only raise that.
      if (String.IsNullOrEmpty(strError))
      {
        // A missing odbornost gives an empty value in the text instead of throwing.
        strKapMd = string.Format(Resources.HAS_REGISTRATION_FROM_0_BY_WORKPLACE_1_SPEC_2_HIC_3_4, task.B2BData.kapitace.datumRegistrace.ToShortDateString(),
          task.B2BData.kapitace.ICP,
          task.B2BData.kapitace.odbornost == null ? string.Empty : task.B2BData.kapitace.odbornost.kod,
          task.B2BData.kapitace.ICZ,
          task.B2BData.kapitace.nazevSZZ);

        // The patient's insurer code is added only when the response contains one.
        if (task.B2BData.kapitace.zdravotniPojistovna != null)
          strKapMd += " " + string.Format(Resources.PATIENT_HIC_0, task.B2BData.kapitace.zdravotniPojistovna.kod);

        strPojAis = Resources.INSURANCE_VERIFICATION_WAS_OK;
        strPprAis = Resources.HCP_REGISTRATION_VERIFICATION_WAS_OK;
        // Chained assignment sets both colours (and, on the next line, both weights) to the same
        // value.
        clrPojAisC = clrPprAisC = COLOR_GREEN;
        boldPojAisC = boldPprAisC = FONT_WEIGHT_NORMAL;

        maxDifType = DifferenceType.Info;

        // Differences must not be null here, since Array.Exists throws ArgumentNullException for a
        // null array. An ICZ difference (red, Error) takes precedence over an ICP difference
        // (yellow, Warning): only one of them sets the PprAis row.
        if (Array.Exists(task.Differences, (D) => D.Property == "kapitace.ICZ"))
        {
          strPprAis = "! " + Resources.PATIENT_IS_REGISTERED_WITH_ANOTHER_HCP;
          clrPprAisC = COLOR_RED;
          boldPprAisC = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Error;
        }
        else if (Array.Exists(task.Differences, (D) => D.Property == "kapitace.ICP"))
        {
          strPprAis = "! " + Resources.PATIENT_IS_REGISTERED_WITH_ANOTHER_WORKPLACE;
          clrPprAisC = COLOR_YELLOW;
          boldPprAisC = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Warning;
        }

        // The insurer check runs on its own after the ICZ/ICP checks and always sets Error, so it
        // can raise a Warning to Error but never lower the result.
        if (Array.Exists(task.Differences, (D) => D.Property == "kapitace.zdravotniPojistovna_kod"))
        {
          strPojAis = "! " + Resources.DIFFERENCE_IN_HIC_REGISTRATION;
          clrPojAisC = COLOR_RED;
          boldPojAisC = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Error;
        }
      }
      else
      {
        // Error path: the error text fills the PojAis row, the other rows are empty, and both
        // styled rows are red and bold under the Error header.
        strKapMd = string.Empty;
        strPojAis = "! " + strError;
        strPprAis = string.Empty;
        clrPojAisC = clrPprAisC = COLOR_RED;
        boldPojAisC = boldPprAisC = FONT_WEIGHT_BOLD;
        maxDifType = DifferenceType.Error;
      }

      string trialVisibility = "hidden";
      string trialText = string.Empty;
      string buyTrialUrl = string.Empty;
      if (EKontrolModuleSettings.Instance.TrialVersion != null)
      {
        trialVisibility = "inherit";
        buyTrialUrl = EKontrolModuleSettings.Instance.TrialVersion.OrderUrl;
        if (EKontrolModuleSettings.Instance.TrialVersion.Expiration != null)
          trialText = string.Format(Resources.YOU_USE_TRIAL_VERSION_VALID_TO_0, EKontrolModuleSettings.Instance.TrialVersion.Expiration.Value);
        else
          trialText = Resources.YOU_USE_TRIAL_VERSION;
      }

      // Token names here must match InfoKapitaceHTMLOutput.htm; KDatu is already a formatted
      // string, so a format suffix in its token would have no effect.
      var templateParams = new
      {
        PatientFullName = task.CeleJmenoPojistence,
        PatientId = task.CisloPojistence,
        KDatu = task.KDatu.ToShortDateString(),
        KapMd = strKapMd,
        PojAis = strPojAis,
        PojAisC = clrPojAisC,
        PojAisTy = boldPojAisC,
        PprAis = strPprAis,
        PprAisC = clrPprAisC,
        PprAisTy = boldPprAisC,
        BackgroundImageUrl = backgroundImageUrl.Replace('\\', '/'),
        HeaderImage = GetBackgroundImageName(maxDifType),
        TrialVisibility = trialVisibility,
        TrialText = trialText,
        BuyTrialUrl = buyTrialUrl
      };
      return FormatObjectHtml(m_Format, templateParams);
    }

    /// <summary>
    /// Vizualizuje výsledky operace stažení informací o stavu individuálního pojištění pacienta.
    /// </summary>
    /// <param name="task">Instance objektu s vyplněnou properties AISData a B2BData (ecomm_IndividualniPojisteni_out)</param>
    /// <param name="backgroundImageUrl">URL cesta k obrázku pozadí notifikace umístěné na disku</param>
    private static string GetResponseAsHTML(stavPojisteniB2BClientTask task, string backgroundImageUrl)
    {
      if (task == null)
        throw new ArgumentNullException("task");
      if (string.IsNullOrEmpty(backgroundImageUrl))
        throw new ArgumentNullException("backgroundImageUrl");

      // Same flow as the registration renderer, but with its own template, status check and
      // difference properties.
      string m_Format = ReadTemplate("StavPojisteniHTMLOutput.htm");

      string strError = null;

      if (task.Error != null)
      {
        strError = Resources.ERROR_COMMUNICATING_WITH_PORTAL_B2B_ + " " + task.Error.Message;
      }
      else
      {
        // The status is compared with the int 1 here rather than an enum member; any other value
        // is turned into text by the int overload of GetStavVyrizeniPozadavkuMessage.
        if (task.B2BData == null)
          strError = Resources.NO_RESPONSE_FROM_SERVER_RECEIVED;
        else if (task.B2BData.stavVyrizeniPozadavku != 1)
          strError = GetStavVyrizeniPozadavkuMessage(task.B2BData.stavVyrizeniPozadavku);
        else if (task.B2BData.stavPojisteni == null)
          strError = Resources.SERVER_B2B_RESPONSE_CONTAINS_NO_DATA;
      }

      string strPojMd, strPojNm, strPojSt, strPojAis, strPojVer, strPojPer;
      string clrPojMc, clrPojPer;
      string boldPojMc, boldPojPer;

      DifferenceType maxDifType;

      if (String.IsNullOrEmpty(strError))
      {
        // On success, the insurer code and state are shown as they came from the portal, next to
        // the labels HIC_ and INSURANCE_STATE_.
        strPojMd = task.B2BData.stavPojisteni.kodPojistovny;
        strPojNm = Resources.HIC_;
        strPojSt = Resources.INSURANCE_STATE_;
        strPojAis = task.B2BData.stavPojisteni.stav;
        strPojVer = Resources.INSURANCE_VERIFICATION_WAS_OK;
        strPojPer = Resources.PATIENT_INSURANCE_STATE_MATCH;
        clrPojMc = clrPojPer = COLOR_GREEN;
        boldPojMc = boldPojPer = FONT_WEIGHT_NORMAL;

        maxDifType = DifferenceType.Info;

        // Order matters: a state difference sets Warning (in red), then a code difference sets
        // Error. With both present the result is Error; if the checks were swapped, the later
        // Warning would lower an Error.
        if (Array.Exists(task.Differences, (D) => D.Property == "stavPojisteni.stav"))
        {
          strPojPer = string.Format("! {0}", Resources.DIFFERENCE_IN_HIC_INSURANCE_STATE);
          clrPojPer = COLOR_RED;
          boldPojPer = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Warning;
        }
        if (Array.Exists(task.Differences, (D) => D.Property == "stavPojisteni.kodPojistovny"))
        {
          strPojVer = "! " + Resources.DIFFERENCE_IN_HIC_REGISTRATION;
          clrPojMc = COLOR_RED;
          boldPojMc = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Error;
        }
      }
      else
      {
        // Error path: all value and label rows are emptied and the error text goes into the PojVer
        // row.
        strPojMd = string.Empty;
        strPojNm = string.Empty;
        strPojSt = string.Empty;
        strPojAis = string.Empty;
        strPojVer = "! " + strError;
        strPojPer = string.Empty;
        clrPojMc = clrPojPer = COLOR_RED;
        boldPojMc = boldPojPer = FONT_WEIGHT_BOLD;
        maxDifType = DifferenceType.Error;
      }

      string trialVisibility = "hidden";
      string trialText = string.Empty;
      string buyTrialUrl = string.Empty;
      if (EKontrolModuleSettings.Instance.TrialVersion != null)
      {
        trialVisibility = "inherit";
        buyTrialUrl = EKontrolModuleSettings.Instance.TrialVersion.OrderUrl;
        if (EKontrolModuleSettings.Instance.TrialVersion.Expiration != null)
          trialText = string.Format(Resources.YOU_USE_TRIAL_VERSION_VALID_TO_0, EKontrolModuleSettings.Instance.TrialVersion.Expiration.Value);
        else
          trialText = Resources.YOU_USE_TRIAL_VERSION;
      }

      var templateParams = new
      {
        PatientFullName = task.CeleJmenoPojistence,
        PatientId = task.CisloPojistence,
        KDatu = task.KDatu.ToString("d"),
        PojMd = strPojMd,
        PojNm = strPojNm,
        PojSt = strPojSt,
        PojAis = strPojAis,
        PojVer = strPojVer,
        PojMc = clrPojMc,
        PojMcTy = boldPojMc,
        PojPer = strPojPer,
        PojPerC = clrPojPer,
        PojPerTy = boldPojPer,
        BackgroundImageUrl = backgroundImageUrl.Replace('\\', '/'),
        HeaderImage = GetBackgroundImageName(maxDifType),
        TrialVisibility = trialVisibility,
        TrialText = trialText,
        BuyTrialUrl = buyTrialUrl
      };
      return FormatObjectHtml(m_Format, templateParams);
    }

    /// <summary>
    /// Vizualizuje výsledky operace stažení informací o smlouvách mezi poskytovateli péče.
    /// </summary>
    /// <param name="task">Instance objektu s vyplněnou properties AISData a B2BData (stavSmlouvyICPICPP_OUT)</param>
    /// <param name="backgroundImageUrl">URL cesta k obrázku pozadí notifikace umístěné na disku</param>
    private static string GetResponseAsHTML(stavSmlouvyICPICPPB2BClientTask task, string backgroundImageUrl)
    {
      if (task == null)
        throw new ArgumentNullException("task");
      if (string.IsNullOrEmpty(backgroundImageUrl))
        throw new ArgumentNullException("backgroundImageUrl");


      // Contract renderer; unlike the others, it also reads AISData for the facility name.
      string m_Format = ReadTemplate("StavSmlouvyHTMLOutput.htm");

      string strError = null;

      if (task.Error != null)
      {
        strError = Resources.ERROR_COMMUNICATING_WITH_PORTAL_B2B_ + " " + task.Error.Message;
      }
      else
      {
        // The same error order as the other renderers: communication error, no response, a status
        // other than 1, then a response without contract data.
        if (task.B2BData == null)
          strError = Resources.NO_RESPONSE_FROM_SERVER_RECEIVED;
        else if (task.B2BData.stavVyrizeniPozadavku != 1)
          strError = GetStavVyrizeniPozadavkuMessage(task.B2BData.stavVyrizeniPozadavku);
        else if (task.B2BData.stavSmlouvyPZP == null)
          strError = Resources.SERVER_B2B_RESPONSE_CONTAINS_NO_DATA;
      }

      string strIcpPzs, strIcpEa, strIcpEa2;
      string clrIcpMc, clrIcpEa2;
      string boldIcpMc, boldIcpEa2;

      DifferenceType maxDifType;
      if (String.IsNullOrEmpty(strError))
      {
        // The text holds the contract's start and end dates and the specialization from the
        // portal.
        strIcpPzs = string.Format(Resources.HAS_CONTRACT_WITH_VZP_FROM_0_TO_1_SPEC_2,
          task.B2BData.stavSmlouvyPZP.datumOd.ToShortDateString(),
          task.B2BData.stavSmlouvyPZP.datumDo.ToShortDateString(),
          task.B2BData.stavSmlouvyPZP.odbornost);

        strIcpEa = Resources.CONTRACT_VERIFICATION_WAS_OK;
        strIcpEa2 = Resources.WORKPLACE_SPECIALIZATION_MATCH;

        clrIcpMc = clrIcpEa2 = COLOR_GREEN;
        boldIcpMc = boldIcpEa2 = FONT_WEIGHT_NORMAL;

        maxDifType = DifferenceType.Info;

        // A difference in either the start or the end date marks the timespan row yellow.
        if (Array.Exists(task.Differences, (D) => D.Property == "stavSmlouvy.datumOd" || D.Property == "stavSmlouvy.datumDo"))
        {
          strIcpEa = string.Format("! {0}", Resources.DIFFERENCE_IN_CONTRACT_TIMESPAN);
          clrIcpMc = COLOR_YELLOW;
          boldIcpMc = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Warning;
        }
        // Both difference checks set only Warning, so their order does not change the header here.
        if (Array.Exists(task.Differences, (D) => D.Property == "stavSmlouvy.odbornost"))
        {
          strIcpEa2 = string.Format("! {0}", Resources.DIFFERENCE_IN_CONTRACT_SPECIALIZATION);
          clrIcpEa2 = COLOR_YELLOW;
          boldIcpEa2 = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Warning;
        }
      }
      else
      {
        // Error path: the error text goes into the IcpEa row, and the other rows are empty.
        strIcpPzs = string.Empty;
        strIcpEa = string.Format("! {0}", strError);
        strIcpEa2 = string.Empty;
        clrIcpMc = clrIcpEa2 = COLOR_RED;
        boldIcpMc = boldIcpEa2 = FONT_WEIGHT_BOLD;
        maxDifType = DifferenceType.Error;
      }

      // The facility name is worked out even on the error path, so the bubble can still name the
      // facility when the portal failed.
      string pzs = null;
      // The portal's name is preferred; the AIS name is used only when the portal gives none. If
      // both are missing, the value stays null and string.Format renders it as an empty string.
      if (task.B2BData != null && task.B2BData.stavSmlouvyPZP != null)
      {
        pzs = task.B2BData.stavSmlouvyPZP.nazevZZ;
      }

      if (string.IsNullOrEmpty(pzs) && task.AISData != null)
      {
        pzs = task.AISData.nazevZZ;
      }

      string trialVisibility = "hidden";
      string trialText = string.Empty;
      string buyTrialUrl = string.Empty;
      if (EKontrolModuleSettings.Instance.TrialVersion != null)
      {
        trialVisibility = "inherit";
        buyTrialUrl = EKontrolModuleSettings.Instance.TrialVersion.OrderUrl;
        if (EKontrolModuleSettings.Instance.TrialVersion.Expiration != null)
          trialText = string.Format(Resources.YOU_USE_TRIAL_VERSION_VALID_TO_0, EKontrolModuleSettings.Instance.TrialVersion.Expiration.Value);
        else
          trialText = Resources.YOU_USE_TRIAL_VERSION;
      }

      var templateParams = new
      {
        Pzs = pzs,
        Icp = task.ICP,
        KDatu = task.KDatu.ToShortDateString(),
        IcpPzs = strIcpPzs,
        IcpEa = strIcpEa,
        IcpMc = clrIcpMc,
        IcpMcTy = boldIcpMc,
        IcpEa2 = strIcpEa2,
        IcpEaC2 = clrIcpEa2,
        IcpEa2Ty = boldIcpEa2,
        BackgroundImageUrl = backgroundImageUrl.Replace('\\', '/'),
        HeaderImage = GetBackgroundImageName(maxDifType),
        TrialVisibility = trialVisibility,
        TrialText = trialText,
        BuyTrialUrl = buyTrialUrl
      };
      return FormatObjectHtml(m_Format, templateParams);
    }

    /// <summary>
    /// Vizualizuje výsledky operace stažení informací o registraci pacienta v poskytovateli akutních lůžkových péčí.
    /// </summary>
    /// <param name="task">Instance objektu s vyplněnou properties AISData a B2BData (registracePojistencePZS_OUT)</param>
    /// <param name="backgroundImageUrl">URL cesta k obrázku pozadí notifikace umístěné na disku</param>
    private static string GetResponseAsHTML(RegistracePojistencePZSB2BClientTask task, string backgroundImageUrl)
    {
      if (task == null)
        throw new ArgumentNullException("task");
      if (string.IsNullOrEmpty(backgroundImageUrl))
        throw new ArgumentNullException("backgroundImageUrl");

      // Registration renderer: severity comes from the DifType of the differences, not from
      // specific property names.
      string htmlFormat = ReadTemplate("StavRegistraceHTMLOutput.htm");

      string responseError = null;

      if (task.Error != null)
      {
        responseError = Resources.ERROR_COMMUNICATING_WITH_PORTAL_B2B_ + " " + task.Error.Message;
      }
      else
      {
        // Status comes from PortalResponse, but the shown data comes from B2BData; OK and the
        // "more records found" status (DatanalezenVice_7) are both accepted as success.
        if (task.PortalResponse == null)
          responseError = Resources.NO_RESPONSE_FROM_SERVER_RECEIVED;
        else if (task.PortalResponse.stavVyrizeniPozadavku !=
                 ECommunicationServer.Services.RegistracePojistenceWebReference.
                   StavVyrizeniPozadavkuTyp.OK &&
                 task.PortalResponse.stavVyrizeniPozadavku !=
                 ECommunicationServer.Services.RegistracePojistenceWebReference.
                   StavVyrizeniPozadavkuTyp.DatanalezenVice_7)
          responseError = GetStavVyrizeniPozadavkuMessage(task.PortalResponse.stavVyrizeniPozadavku);
        else if (task.B2BData == null)
          responseError = string.Format(Resources.SERVER_B2B_RESPONSE_CONTAINS_NO_DATA_FOR_ODB_0, task.Odbornost);
      }

      // hasProblem also decides below whether the field labels are shown at all.
      bool hasProblem = !String.IsNullOrEmpty(responseError);

      string respContent, respNm1, respNm5, respNm4;
      string respNm2, respNm3, respStart;
      string respError1, respError2;

      string clrMain1, clrError1;
      string boldMain1, boldError2;

      DifferenceType maxDifType;

      if (!hasProblem)
      {
        // On success, the facility and workplace identifiers and names come straight from B2BData.
        respContent = task.B2BData.ICZ;
        respNm1 = task.B2BData.ICP;
        respNm5 = task.B2BData.nazevSZZ;
        respNm4 = task.B2BData.nazevICP;

        // The three dates feed RespXP12, RespXP13 and RespEndP below.
        respNm2 = task.B2BData.datumRegistrace.ToString("d");
        respNm3 = task.B2BData.datumZahajeni.ToString("d");
        respStart = task.B2BData.datumUkonceni.ToString("d");

        respError1 = Resources.REGISTRATION_VERIFICATION_WAS_OK;
        respError2 = Resources.PATIENT_REGISTRATION_STATE_MATCH;

        clrMain1 = clrError1 = COLOR_GREEN;
        boldMain1 = boldError2 = FONT_WEIGHT_NORMAL;

        maxDifType = DifferenceType.Info;

        // Checks run from Error to Warning to Info, so the most severe difference present wins:
        // for example, one Warning and one Info give the yellow MINOR_DIFFERENCE text. With no
        // differences at all, the default "match" texts stay.
        bool HasStateError = Array.Exists(task.Differences, (D) => (D.DifType == DifferenceType.Error));
        if (HasStateError)
        {
          respError2 = "! " + Resources.DIFFERENCE_IN_REGISTRATION_STATE;
          clrError1 = COLOR_RED;
          boldError2 = FONT_WEIGHT_BOLD;
          maxDifType = DifferenceType.Error;
        }
        else if (Array.Exists(task.Differences, (D) => (D.DifType == DifferenceType.Warning)))
        {
          respError2 = Resources.MINOR_DIFFERENCE_IN_REGISTRATION_STATE;
          clrError1 = COLOR_YELLOW;
          boldError2 = FONT_WEIGHT_NORMAL;
          maxDifType = DifferenceType.Warning;
        }
        else if (Array.Exists(task.Differences, (D) => (D.DifType == DifferenceType.Info)))
        {
          // An Info-only difference keeps green and normal weight but replaces the text, so the
          // user still sees that something differed.
          respError2 = Resources.DIFFERENCE_IN_REGISTRATION_STATE_IS_IRRELEVANT;
          clrError1 = COLOR_GREEN;
          boldError2 = FONT_WEIGHT_NORMAL;
          maxDifType = DifferenceType.Info;
        }
      }
      else
      {
        respContent = string.Empty;
        respNm1 = string.Empty;
        respNm5 = string.Empty;
        respNm4 = string.Empty;

        respNm2 = string.Empty;
        respNm3 = string.Empty;
        respStart = string.Empty;

        // Error path: the error text goes into RespError1, and every data and date field is empty.
        respError1 = "! " + responseError;
        respError2 = string.Empty;

        clrMain1 = clrError1 = COLOR_RED;
        boldMain1 = boldError2 = FONT_WEIGHT_BOLD;

        maxDifType = DifferenceType.Error;
      }

      string trialVisibility = "hidden";
      string trialText = string.Empty;
      string buyTrialUrl = string.Empty;
      if (EKontrolModuleSettings.Instance.TrialVersion != null)
      {
        trialVisibility = "inherit";
        buyTrialUrl = EKontrolModuleSettings.Instance.TrialVersion.OrderUrl;
        if (EKontrolModuleSettings.Instance.TrialVersion.Expiration != null)
          trialText = string.Format(Resources.YOU_USE_TRIAL_VERSION_VALID_TO_0, EKontrolModuleSettings.Instance.TrialVersion.Expiration.Value);
        else
          trialText = Resources.YOU_USE_TRIAL_VERSION;
      }

      // On error the label tokens are null, which FormatObjectHtml renders as empty strings, so
      // the labels disappear together with their values.
      var templateParams = new
      {
        PatientFullName = task.CeleJmenoPojistence,
        PatientId = task.CisloPojistence,
        KDatu = task.KDatu.ToString("d"),
        RespNm0 = hasProblem ? null : Resources.FACILITY_,
        RespNm1 = hasProblem ? null : Resources.WORKPLACE_,
        RespNm2 = hasProblem ? null : Resources.DATE_REG_,
        RespNm3 = hasProblem ? null : Resources.DATE_START_,
        RespEnd = hasProblem ? null : Resources.DATE_END_,
        RespContent = respContent,
        RespNm5 = respNm5,
        RespNm4 = respNm1,
        RespXP11 = respNm4,
        RespXP12 = respNm2,
        RespXP13 = respNm3,
        RespEndP = respStart,
        RespError1 = respError1,
        RespError1C = clrMain1,
        RespError1Ty = boldMain1,
        RespError2 = respError2,
        RespError2C = clrError1,
        RespError2Ty = boldError2,
        BackgroundImageUrl = backgroundImageUrl.Replace('\\', '/'),
        HeaderImage = GetBackgroundImageName(maxDifType),
        TrialVisibility = trialVisibility,
        TrialText = trialText,
        BuyTrialUrl = buyTrialUrl
      };
      return FormatObjectHtml(htmlFormat, templateParams);
    }

    #endregion

    /// <summary>
    /// Retrieves the namespace prefix under which the eKontrol client module embedded resources are stored.
    /// </summary>
    public static string EmbeddedResourcesRelativePath
    {
      // GetManifestResourceStream(Type, string) prefixes the name with the namespace of
      // Visualizer, so eK_a.png is looked up as
      // ECommunication.UI.EKontrol.HTML.ValvivexAssist.eK_a.png.
      get { return "ValvivexAssist"; }
    }

    /// <summary>
    /// Zajistí, že v daném podadresáři (vytvoří jej, je-li potřeba) bude najít soubor s daným jménem obsahující
    /// odpovídající embedded resource.
    /// </summary>
    /// <param name="directoryPath">Cesta k adresáři, jejž adresářová cesta má být zajištěna</param>
    /// <param name="fileName">jméno souboru, jejž gager má být zajištěn</param>
    private static void EnsureFile(string directoryPath, string fileName)
    {
      // Brings one embedded image into the folder, writing it only when the file is missing or its
      // bytes differ from the resource.
      string filePath = Path.Combine(directoryPath, fileName);

      // A 64 KB buffer for copying the resource into the file.
      var buffer = new byte[65536];
      int bytesRead;

      // The resource name is "ValvivexAssist." plus the file name, resolved under Visualizer's
      // namespace.
      using (Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(typeof(Visualizer),
          EmbeddedResourcesRelativePath + @"." + fileName))
      {
        // Short-circuit order keeps checks cheap: existence first, then a length compare, and only
        // then a full byte comparison, which reads from the resource stream.
        if (!File.Exists(filePath) || GetFileLength(filePath) != resourceStream.Length ||
            !FileContentEqualsToStream(filePath, resourceStream))
        {
          // The comparison may have moved the resource stream, so it is rewound before copying.
          resourceStream.Position = 0;
          // OpenOrCreate does not truncate an existing file; FileShare.ReadWrite lets other
          // handles keep the file open during the write.
          using (var outFile = new FileStream(filePath, FileMode.OpenOrCreate,
              FileAccess.Write, FileShare.ReadWrite))
          {
            long n = 0;
            while ((bytesRead = resourceStream.Read(buffer, 0, buffer.Length)) > 0)
            {
              n += bytesRead;
              outFile.Write(buffer, 0, bytesRead);
            }
            // Trims anything past the copied bytes: an old 5000-byte file rewritten with a
            // 4000-byte resource would otherwise keep 1000 stale bytes at the end.
            outFile.SetLength(n);

            return;
          }
        }
      }
    }

    /// <summary>
    /// Vrací velikost souboru v bytech
    /// </summary>
    /// <param name="filePath">cesta k souboru</param>
    private static long GetFileLength(string filePath)
    {
      // FileInfo.Length is the current size on disk and is compared with the resource length in
      // EnsureFile.
      var fi = new FileInfo(filePath);
      return fi.Length;
    }

    /// <summary>
    /// Porovná obsah dvou proudů
    /// </summary>
    /// <param name="filePath">cesta k souboru</param>
    /// <param name="stm">proud</param>
    private static bool FileContentEqualsToStream(string filePath, Stream stm)
    {
      // Opens the file read-only with FileShare.ReadWrite, so a file another handle has open can
      // still be compared.
      using (var fileStream = new FileStream(filePath, FileMode.Open,
          FileAccess.Read, FileShare.ReadWrite))
        return StreamsAreEqual(fileStream, stm);
    }

    /// <summary>
    /// Porovná obsah dvou proudů
    /// </summary>
    /// <param name="stm1">proud 1</param>
    /// <param name="stm2">proud 2</param>
    /// <returns></returns>
    private static bool StreamsAreEqual(Stream stm1, Stream stm2)
    {
      // Compares two streams byte by byte from their current positions, reading both in 4 KB
      // chunks.
      const int bufsize = 4096;
      var buf1 = new byte[bufsize];
      var buf2 = new byte[bufsize];
      int n;
      // Stream.Read may return fewer bytes than requested, so for each chunk from stm1 the inner
      // loop keeps reading stm2 until it has the same count or stm2 ends: for example, n = 4096
      // might arrive from stm2 as 1000 and then 3096.
      while ((n = stm1.Read(buf1, 0, buf1.Length)) > 0)
      {
        int n2 = 0, count;
        do
        {
          count = stm2.Read(buf2, n2, n - n2);
          n2 += count;
        } while (count > 0 && n2 < n);
        // stm2 ran out before matching this chunk, so it is shorter and the streams differ.
        if (n != n2)
          return false;
        for (int i = 0; i < n; i++)
        {
          if (buf1[i] != buf2[i])
            return false;
        }
      }//while
      // Once stm1 is exhausted, the streams are equal only if stm2 has no bytes left either.
      return (stm2.Read(buf2, 0, buf2.Length) == 0);
    }

    /// <summary>
    /// Načte šablonu HTML ze zadaného resourcu
    /// </summary>
    private static string ReadTemplate(string resourceName)
    {
      // Templates are decoded as UTF-8, but detectEncodingFromByteOrderMarks is true, so a byte
      // order mark in the resource takes precedence.
      using (Stream displayResourceStream = Assembly.GetExecutingAssembly()
        .GetManifestResourceStream(typeof(Visualizer), EmbeddedResourcesRelativePath + "." + resourceName))
      using (var rdr = new StreamReader(displayResourceStream, System.Text.Encoding.UTF8, true))
        return rdr.ReadToEnd();
    }

    /// <summary>
    /// Turns an int status into user text by casting it to the InfoRegPojKeKapitaci enum; the
    /// insurance-state and contract renderers also pass their int codes here. Most cases fill the
    /// {0} of the generic error-code text with a description; the not-found case replaces the text
    /// entirely.
    /// </summary>
    private static string GetStavVyrizeniPozadavkuMessage(int stavVyrizeniPozadavku)
    {
      string strError = Resources.SERVER_B2B_RETURNED_ERROR_CODE_0;
      switch ((ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.StavVyrizeniPozadavkuTyp)stavVyrizeniPozadavku)
      {
        case
          ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.StavVyrizeniPozadavkuTyp.ChybaZadaniDatAdresata_2:
          strError = string.Format(strError, Resources.DATA_ENTRY_ERROR);
          break;
        case
          ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.StavVyrizeniPozadavkuTyp.TechnickaChyba_1:
          strError = string.Format(strError, Resources.TECHNICAL_ERROR);
          break;
        case
          ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.StavVyrizeniPozadavkuTyp.ZaznamNenalezenCR_0:
          strError = Resources.RECORD_NOT_FOUND_IN_CENTRAL_REGISTER;
          break;
        case
          ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference.StavVyrizeniPozadavkuTyp.DatanalezenVice_7:
          strError = string.Format(strError, Resources.MORE_RECORDS_FOUND);
          break;
        default:
          // An unlisted value is inserted as its number, so an unlisted code such as 99 appears as
          // 99 in the message.
          strError = string.Format(strError, stavVyrizeniPozadavku);
          break;
      }
      return strError;
    }

    /// <summary>
    /// The same mapping for the RegistracePojistence enum, with an extra case for a sender without
    /// permission and DataNenalezena_0 instead of the central-register text.
    /// </summary>
    private static string GetStavVyrizeniPozadavkuMessage(
      ECommunicationServer.Services.RegistracePojistenceWebReference.StavVyrizeniPozadavkuTyp stavVyrizeniPozadavku)
    {
      string strError = Resources.SERVER_B2B_RETURNED_ERROR_CODE_0;
      switch (stavVyrizeniPozadavku)
      {
        case
          ECommunicationServer.Services.RegistracePojistenceWebReference.StavVyrizeniPozadavkuTyp.ChybaOsvedcOprOdesilatele_3:
          strError = string.Format(strError, Resources.
            ROLE_HAS_NO_PERMISSION_TO_SEND_DATA);
          break;
        case
          ECommunicationServer.Services.RegistracePojistenceWebReference.StavVyrizeniPozadavkuTyp.ChybaZadaniDatAdresata_2:
          strError = string.Format(strError, Resources.DATA_ENTRY_ERROR);
          break;
        case
          ECommunicationServer.Services.RegistracePojistenceWebReference.StavVyrizeniPozadavkuTyp.TechnickaChyba_1:
          strError = string.Format(strError, Resources.TECHNICAL_ERROR);
          break;
        case
          ECommunicationServer.Services.RegistracePojistenceWebReference.StavVyrizeniPozadavkuTyp.DataNenalezena_0:
          strError = Resources.DATA_NOT_FOUND;
          break;
        case
          ECommunicationServer.Services.RegistracePojistenceWebReference.StavVyrizeniPozadavkuTyp.DatanalezenVice_7:
          strError = string.Format(strError, Resources.MORE_RECORDS_FOUND);
          break;
        default:
          // The cast to int puts the numeric code into the message instead of the enum member
          // name.
          strError = string.Format(strError, (int)stavVyrizeniPozadavku);
          break;
      }
      return strError;
    }

    /// <summary>
    /// Fills template tokens with the properties of obj; htmlFormat is returned unchanged when obj
    /// is null, and a null template gives an empty string.
    /// </summary>
    private static string FormatObjectHtml(string htmlFormat, object obj)
    {
      if (htmlFormat == null)
        return string.Empty;

      if (obj == null)
        return htmlFormat;

      // TypeDescriptor exposes the anonymous object's properties by name for the lookups inside
      // the replacement callback.
      PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(obj, false);
      // Matches <% Name %> or <%Name:format%>, with optional spaces inside the delimiters; the
      // name must start with a letter or underscore. For example, "<%KDatu%>" captures prop =
      // KDatu with an empty format.
      Regex findTemplateTokensRx = new Regex(@"\<\%\s*(?<prop>[A-Za-z_]\w*)(?<format>:\S+?)?\s*\%\>");
      htmlFormat = findTemplateTokensRx.Replace(htmlFormat, m =>
      {
        string propName = m.Result("${prop}");
        PropertyDescriptor pd = pdc[propName];
        // An unknown name leaves the whole token in the output unchanged.
        if (pd == null)
          return m.ToString();

        object valueObj = pd.GetValue(obj);
        // The format group becomes part of a composite format, so ":d" gives "{0:d}"; a null value
        // becomes empty. The result is HTML-encoded, so characters like < or & in names appear as
        // text rather than markup.
        string valueStr = System.Web.HttpUtility.HtmlEncode(string.Format("{0" + m.Result("${format}") + "}", valueObj));

        return valueStr;
      });

      return htmlFormat;
    }

    /// <summary>
    /// Maps severity to the image file name: Info gives eK_b.png, Warning gives eK_c.png and Error
    /// gives eK_a.png, matching the files EnsureFile copies.
    /// </summary>
    private static string GetBackgroundImageName(DifferenceType diff)
    {
      switch (diff)
      {
        case DifferenceType.Info:
          return "eK_b.png";
        case DifferenceType.Warning:
          return "eK_c.png";
        case DifferenceType.Error:
          return "eK_a.png";
        default:
          // Any other DifferenceType value throws instead of falling back to a default image.
          throw new InvalidEnumArgumentException("diff", (int)diff, typeof(DifferenceType));
      }
    }
  }
}
