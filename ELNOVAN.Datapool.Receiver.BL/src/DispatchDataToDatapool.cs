/*
 * Receives one upload request, checks who sent it and which client and year it targets, then
 * parses the payload by its format and replaces that client's year data in the database through
 * the DAL and store classes. DispatchMyData runs the steps in a fixed order: ValidateUser against
 * the Windows account store (domain or local machine), InsertUpdateUser, CheckMandantCredentials,
 * then one dispatch method chosen by the format string. Each step returns an int state where 0
 * means go on, and the first non-zero state ends the chain. The steps share instance fields: the
 * display name, user GUID, client GUID and client number set by earlier steps are read by later
 * ones, and parse or database error text is collected in m_ErrorInfo. The line-based formats are
 * checked line by line before any existing rows are deleted and the new ones saved, and each
 * request that finishes without an exception is written to a log table with its final state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using System.DirectoryServices.AccountManagement;
using System.DirectoryServices;
using System.IO;
using System.Configuration;
using ELNOVAN.Datapool.Common;
using ELNOVAN.Datapool.Receiver.DAL;
using System.Xml;
using log4net;
using System.Reflection;

namespace ELNOVAN.Datapool.Receiver.BL
{
    /// <summary>
    /// The fields below carry state between the steps of one DispatchMyData call, so the methods
    /// here depend on the order in which DispatchMyData calls them.
    /// </summary>
    public class DispatchDataToDatapool
    {
        /// <summary>
        /// Handed to every DAL and store object this class creates; all database work goes through
        /// this one connection string.
        /// </summary>
        private string m_ConnectionString = string.Empty;
        /// <summary>
        /// Stays Guid.Empty until InsertUpdateUser finds or creates the user row, and is written to
        /// the log table in either case.
        /// </summary>
        private Guid m_UserGUID = Guid.Empty;
        /// <summary>
        /// Set by CheckMandantCredentials, either to the GUID sent in the request or to the GUID of
        /// the row found or created by client and office number; the dispatch methods receive this
        /// value, not the request's GUID.
        /// </summary>
        private Guid m_ClientGUID = Guid.Empty;

        /// <summary>
        /// Starts as the login name and is replaced by the directory display name in ValidateUser;
        /// InsertUpdateUser stores whichever value it holds at that point.
        /// </summary>
        public string m_DisplayName = string.Empty;

        /// <summary>
        /// The client number actually used for dispatching; CheckMandantCredentials may take it
        /// from the request or from the stored client row.
        /// </summary>
        private long m_ClientNumber = 0;
        /// <summary>
        /// Filled by the dispatch methods with the offending field, line or exception text;
        /// DispatchMyData turns an empty value into null in both the log row and the result.
        /// </summary>
        private string m_ErrorInfo = string.Empty;
        /// <summary>
        /// Lock flag of the client year, read in CheckMandantCredentials; a locked year turns an
        /// otherwise successful check into state 20.
        /// </summary>
        private bool m_Gesperrt = false;

        private static readonly ILog log = LogManager.GetLogger(typeof(DispatchDataToDatapool));

        public DispatchDataToDatapool(string connectionString)
        {
            // Only stores the string; no connection is opened until a step creates a DAL object.
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// Importiert Daten vom WS instalierte Programme in die PRIBERO 2000 DataPool - Datenbank.
        /// </summary>
        /// <param name="receiverServiceData">ReceiverServiceData</param>
        /// <returns>True - Aktion ist gelungen</returns>
        public ReceiverResult DispatchMyData(ReceiverServiceData receiverServiceData)
        {
            // Holds the state of the last step that ran; it reaches the log table and the result
            // unchanged, so 0 means every step up to the dispatch succeeded.
            int state = 0;

            try
            {
                log.Info("DispatchMyData started");
                string userID = receiverServiceData.UserID;
                string password = receiverServiceData.Password;
                // OfficeNr, MandantNr and Jahr are parsed through Utils with 0 passed as the
                // fallback, so a missing office or client number reaches the checks below as 0.
                int officeNr = Utils.GetInt32(receiverServiceData.OfficeNr, 0);
                Guid mandantGUID = receiverServiceData.MandantGUID;
                long clientNumber = Utils.GetLong(receiverServiceData.MandantNr, 0);
                // An empty format becomes "unknown", which matches no case in the switch below and
                // therefore ends with state 23; a null DataFormat throws here and ends in the
                // outer catch with state 11.
                string dataFormat = receiverServiceData.DataFormat.Length == 0 ? "unknown" : receiverServiceData.DataFormat.Trim();
                short jahr = (short)Utils.GetInt32(receiverServiceData.Jahr, 0);
                string daten = receiverServiceData.DatenUnzipped;
                string info = receiverServiceData.Info;
                string version = receiverServiceData.Version;

                // Keeps the login name as display name in case directory lookup does not replace
                // it.
                m_DisplayName = userID;

                // The password is masked in this log line; the unzipped payload is written out in
                // full.
                log.InfoFormat("DispatchMyData => UserID: {0}, Password: {1}, OfficeNr: {2}, ClientNumber: {3}, Jahr: {4}, Daten: {5}", userID, "****", officeNr, clientNumber, jahr, daten);

                log.Debug("DispatchMyData => Validating user");
                // Validation must come first because it sets m_DisplayName from the directory,
                // which InsertUpdateUser then saves.
                state = this.ValidateUser(userID, password, officeNr, clientNumber);
                log.DebugFormat("DispatchMyData => Finished validating user. State: {0}", state);
                if (state == 0)
                {
                    log.Debug("DispatchMyData => Inserting or update user");
                    // Sets m_UserGUID, which the log write at the end uses even when a later step
                    // fails.
                    state = this.InsertUpdateUser(userID, password, officeNr);
                    log.Debug(string.Format("DispatchMyData => Finished Inserting or update user. State: {0}", state));
                    if (state == 0)
                    {
                        log.Debug("DispatchMyData => Checking mandant credentials");
                        // Sets m_ClientGUID and m_ClientNumber; every dispatch case below passes
                        // these fields instead of the raw request values.
                        state = this.CheckMandantCredentials(mandantGUID, clientNumber, officeNr, jahr);
                        log.Debug(string.Format("DispatchMyData => Finished checking mandant credentials State: {0}", state));
                        if (state == 0)
                        {
                            // The format is lower-cased before matching, so "A-Twin.Biz" and
                            // "a-twin.biz" select the same case.
                            switch (dataFormat.ToLower())
                            {
                                case "a-twin.biz":
                                    log.Debug("DispatchMyData => Importing data from WinBiz");
                                    // The payload is handed to ElnoVanBizToDatapool as XML text;
                                    // its ErrorInfo is copied into m_ErrorInfo whatever the
                                    // returned state is.
                                    ElnoVanBizToDatapool objElnoVanBiz = ElnoVanBizToDatapool.ReadFromXml(daten);
                                    state = objElnoVanBiz.DispatchElnoVanBiz(m_ClientGUID, officeNr, m_ClientNumber, jahr, m_ConnectionString);
                                    log.Debug(string.Format("DispatchMyData => Finished importing data from WinBiz. State {0}", state));
                                    m_ErrorInfo = objElnoVanBiz.ErrorInfo;
                                    break;

                                case "daldaria":
                                    log.Debug("DispatchMyData => Importing data from DaldaRia");
                                    if (version != System.Reflection.Assembly.GetAssembly(typeof(DispatchDataToDatapool)).GetName().Version.ToString())
                                    {
                                        state = 28;
                                        log.Warn(string.Format("DispatchMyData => Version of transmitter '{0}' is not matching with receiver '{1}'", version, Assembly.GetAssembly(typeof(DispatchDataToDatapool)).GetName().Version));
                                    }
                                    else
                                    {
                                        log.Debug("DispatchMyData => Version is correct. Start importing data from DaldaRia");
                                        state = DispatchDaldaRia(m_ClientGUID, officeNr, m_ClientNumber, jahr, daten);
                                        log.Debug(string.Format("DispatchMyData => Finished importing from DaldaRia. State: {0}.", state));
                                    }
                                    break;

                                case "a-twin.einventar":
                                    log.Debug("DispatchMyData => Importing data from eInventar");
                                    // The payload is XML that wraps ART lines and journal
                                    // sections; DispatchEInventarAll splits it and imports each
                                    // part.
                                    state = DispatchEInventarAll(m_ClientGUID, officeNr, m_ClientNumber, jahr, daten);
                                    log.Debug(string.Format("DispatchMyData => Finished importing from eInventar. State: {0}.", state));
                                    break;

                                case "atshared":
                                    log.Debug("DispatchMyData => Importing data from atshared");
                                    // Only the year is passed on; the checked client GUID and
                                    // number play no part in this format.
                                    state = DispatchATShared(jahr, daten);
                                    log.Debug(string.Format("DispatchMyData => Finished importing from atshared. State: {0}.", state));
                                    break;

                                case "delete":
                                    try
                                    {
                                        log.Debug(string.Format("DispatchMyData => Try to delete. Client-Guid: {0}, Jahr: {1}", m_ClientGUID, jahr));
                                        // Removes the stored data for the checked client and year
                                        // through DeleteMandantJahr; the payload is not read in
                                        // this case.
                                        state = new StoreDataToSqlServer(m_ConnectionString).DeleteMandantJahr(m_ClientGUID, jahr);
                                        log.Debug(string.Format("DispatchMyData => Finished deleting Client-Guid: {0}, Jahr: {1}, State: {2}", m_ClientGUID, jahr, state));
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failing delete is turned into state 25 with message
                                        // and stack trace in m_ErrorInfo, so the log row below is
                                        // still written.
                                        state = 25;
                                        log.Warn(string.Format("DispatchMyData => Exception while deleting. Message: {0}, StackTrace: {1}, State: {2}", ex.Message, ex.StackTrace, state));
                                        m_ErrorInfo = string.Format("Error: {0}", (ex.Message + "\n\n" + ex.StackTrace));
                                    }
                                    break;

                                default:
                                    // Reached for any format string not listed, including the
                                    // "unknown" substituted for an empty one.
                                    state = 23;
                                    log.Warn(string.Format("DispatchMyData => Unknown data format '{0}' . State: {1}", dataFormat, state));
                                    break;
                            }
                        }
                    }
                }

                log.Debug("DispatchMyData => Writing log.");
                // Runs for every request that got this far, successful or not; m_UserGUID and
                // m_ClientGUID are still Guid.Empty if validation stopped before they were set.
                new StoreDataToSqlServer(m_ConnectionString).SchreibeLOG(m_UserGUID, m_ClientGUID, jahr, dataFormat, state, version, (string.IsNullOrEmpty(m_ErrorInfo) ? null : m_ErrorInfo));
                log.Debug("DispatchMyData => Finished writing log.");
                log.Debug(string.Format("DispatchMyData => Return result: IsSuccess={0}, State={1}, ErrorInfo: {2}", state == 0, state, (string.IsNullOrEmpty(m_ErrorInfo) ? null : m_ErrorInfo)));
                // IsSuccess is derived only from the state, so a non-empty m_ErrorInfo with state
                // 0 still counts as success.
                return new ReceiverResult(state == 0, state, (string.IsNullOrEmpty(m_ErrorInfo) ? null : m_ErrorInfo));
            }
            catch (Exception ex)
            {
                log.Warn("DispatchMyData => Return result: IsSuccess=false, State=11, Message=" + ex.Message + ", StackTrace=" + ex.StackTrace);
                // Any exception, including one thrown by the log write above, ends here with state
                // 11; no log row is written on this path.
                return new ReceiverResult(false, 11, ex.Message + "\n\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Validieren des Users mit Angabe des Passwortes.
        /// </summary>
        /// <param name="username">Der User der validiert werden soll.</param>
        /// <param name="password">Das zum User gehörende Passwort.</param>
        /// <param name="officeNr">Nummer des PRIBERO BüroNr dem der User zugeordnet ist.</param>
        /// <param name="clientNr">Nummer des Mandanten.</param>
        /// <returns>=0 - Alles ist gut gegangen.</returns>
        /// <returns>=12 - Der ECHTE USER wurde nicht gefunden.</returns>
        /// <returns>=14 - Der User ist keinem Büro zugeordnet.</returns>
        /// <returns>=19 - Der UserName und/oder das Passwort sind falsch.</returns>
        /// <returns>=27 - Der ECHTE USER gehört nicht zu einer Mandantenspezifischen Gruppe (vertraulicher Mandant).</returns>
        public int ValidateUser(string username, string password, int officeNr, long clientNr)
        {
            // Replaced by 19 as soon as the principal context exists; if creating the context
            // throws, the exception leaves this method and DispatchMyData returns 11.
            int result = 11;

            // The context is disposed when the using block ends, after all group lookups are done.
            using (PrincipalContext pc = this.CreatePrincipalContext())
            {
                // Remains the result when ValidateCredentials rejects the name and password.
                result = 19;
                log.Info(string.Format("Validating user '{0}' with office '{1}' and client '{2}'", username, officeNr, clientNr));
                // Validate the credentials
                if (pc.ValidateCredentials(username, password))
                {
                    log.Debug(string.Format("Credentials of user '{0}' with office '{1}' and client '{2}' are valid.", username, officeNr, clientNr));
                    // Remains the result when the credentials pass but FindByIdentity returns no
                    // user.
                    result = 12;

                    // Find the authenticated user
                    UserPrincipal user = UserPrincipal.FindByIdentity(pc, username);
                    if (user != null)
                    {
                        // Overwrites the login name set in DispatchMyData; InsertUpdateUser stores
                        // this display name.
                        this.m_DisplayName = user.DisplayName;

                        ClientDAL objClient = new ClientDAL(this.m_ConnectionString);

                        log.Debug(string.Format("Getting client with office '{0}' and client '{1}'.", officeNr, clientNr));
                        // Client rows are loaded by client and office number before the group
                        // search, so a client that does not exist yet is simply treated as not
                        // confidential.
                        DataSet ds = objClient.GetClientByNumbers(clientNr, officeNr);
                        log.Debug(string.Format("Successfully loaded client with office '{0}' and client '{1}'.", officeNr, clientNr));

                        // D3 pads to at least three digits: office 7 gives "Office007", office 12
                        // gives "Office012", office 1234 gives "Office1234".
                        string userGroup = string.Format("Office{0:D3}", officeNr);
                        log.Debug("Looking for user group '" + userGroup + "' in the groups of the authenticated user (AD group).");
                        // Remains the result when none of the user's groups has exactly this name;
                        // string.Compare with false compares case-sensitively.
                        result = 14; // User ist keinem Büro zugeordnet.
                        // GetAuthorizationGroups returns the user's security groups, including
                        // those reached through nested membership, so an indirect membership in
                        // the office group also counts.
                        PrincipalSearchResult<Principal> groups = user.GetAuthorizationGroups();

                        // iterate over all groups
                        foreach (Principal p in groups)
                        {
                            // make sure to add only group principals
                            if (p is GroupPrincipal && string.Compare(p.Name, userGroup, false) == 0)
                            {                                
                                // The user has permissions to receive data from this client.
                                // Now check if the client is confidential and the user is authenticated as a confidential user.
                                if (ds.Tables["ElnoVanClients"].Rows.Count == 0)
                                {
                                    // No client row means there is no confidential group to check,
                                    // so office membership alone is enough.
                                    result = 0; // All good.
                                    break;
                                }

                                string confidentialUserGroup = string.Empty;
                                // Only the first client row is read; the loop breaks after one
                                // iteration.
                                foreach (DataRow row in ds.Tables["ElnoVanClients"].Select())
                                {
                                    confidentialUserGroup = Utils.GetString(row["ConfidentialUserGroup"], string.Empty, true);
                                    break;
                                }

                                // An empty confidential group name means the client is not
                                // confidential and the office group check above is enough.
                                if (string.IsNullOrEmpty(confidentialUserGroup))
                                {
                                    log.Info("No error, all good.");
                                    result = 0; // All good.
                                    break;
                                }
                                else
                                {
                                    // Set before the search below, so it stays 27 unless one of
                                    // the user's groups matches the confidential group name
                                    // exactly.
                                    result = 27;
                                    log.Warn(string.Format("Error occured because user is not confidential for mandant: '{0}'.", result));
                                }

                                // Check if confidential user group is in the list of the users groups.
                                foreach (Principal p2 in groups)
                                {
                                    // make sure to add only group principals
                                    if (p2 is GroupPrincipal && string.Compare(p2.Name, confidentialUserGroup, false) == 0)
                                    {
                                        // This break leaves only the inner loop; the outer loop
                                        // goes on over the remaining groups, and result only
                                        // changes again if another group carries the office group
                                        // name.
                                        log.Info("Found confidential user group '" + confidentialUserGroup + "'. All is good.");
                                        result = 0; // All good.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }            

            return result;
        }

        /// <summary>
        /// Chooses between a domain and a local-machine account store from the application
        /// settings.
        /// </summary>
        private PrincipalContext CreatePrincipalContext()
        {
            bool isDomain = false;

            // TryParse accepts "true" or "false" in any letter case; a missing or unparsable
            // setting falls through to the machine context, as does "false".
            if (bool.TryParse(ConfigurationManager.AppSettings["IsDomainAuthentication"], out isDomain))
            {
                if (isDomain)
                {
                    log.Debug("Creating domain princical context for domain '" + ConfigurationManager.AppSettings["DomainName"] + "'");
                    // Uses the DomainName setting as the domain to authenticate against.
                    return new PrincipalContext(ContextType.Domain, ConfigurationManager.AppSettings["DomainName"]);
                }
            }

            log.Debug("Creating princical context for machine");
            // Local machine accounts are used whenever domain authentication is not switched on.
            return new PrincipalContext(ContextType.Machine);
        }

        /// <summary>
        /// Makes sure a user row exists for this login and office, and sets m_UserGUID to its GUID.
        /// </summary>
        private int InsertUpdateUser(string userID, string password, int officeNumber)
        {
            try
            {
                int result = 0;
                UserDAL objUser = new UserDAL(m_ConnectionString);
                DataSet ds = objUser.GetUser(userID, officeNumber);
                // More than one row for the same login and office is treated as an error and
                // reported with state 14.
                if (ds.Tables["ElnoVanUsers"].Rows.Count > 1)
                {
                    result = 14;    // User ist keinem Büro zugeordnet.
                }
                else if (ds.Tables["ElnoVanUsers"].Rows.Count == 0)
                {
                    // Draws new GUIDs until one is found that no user row uses yet, so the insert
                    // below does not reuse an existing key.
                    do
                    {
                        m_UserGUID = Guid.NewGuid();
                        ds = objUser.GetUserByGUID(m_UserGUID);
                    } while (ds.Tables["ElnoVanUsers"].Rows.Count > 0);
                    // m_DisplayName here is the directory display name when ValidateUser found the
                    // user.
                    objUser.InsertUser(m_UserGUID, userID, m_DisplayName, officeNumber);
                }
                else
                {
                    // Exactly one row: its GUID becomes m_UserGUID and the row is updated only
                    // when something differs.
                    DataRow dr = ds.Tables["ElnoVanUsers"].Rows[0];
                    this.m_UserGUID = (Guid)dr["UserGUID"];
                    string strOldUserName = Utils.GetString(dr["UserID"], string.Empty, true);
                    string strOldPassword = Utils.GetString(dr["Password"], string.Empty, true);
                    string strOldDisplayName = Utils.GetString(dr["UserDescription"], string.Empty, true);
                    // An update is triggered by a changed login (case-sensitive), a changed
                    // display name, or any non-empty stored password; UpdateUser receives only
                    // GUID, login and display name.
                    if ((string.Compare(strOldUserName, userID, false) != 0) || (strOldPassword.Length > 0) || (string.Compare(strOldDisplayName, m_DisplayName, false) != 0))
                    {
                        objUser.UpdateUser(m_UserGUID, userID, m_DisplayName);
                    }
                }

                return result;
            }
            catch (Exception)
            {
                // Any exception from the DAL is reported as state 11; the exception text is not
                // kept.
                return 11;
            }
        }


        /// <summary>
        /// Resolves the target client either by the GUID sent with the request or by client and
        /// office number, then makes sure a year row exists for it and that the year is not locked.
        /// </summary>
        private int CheckMandantCredentials(Guid clientGUID, long clientNumber, int officeNumber, short jahr)
        {
            try
            {
                int result = 0;
                ClientDAL objClient = new ClientDAL(m_ConnectionString);
                // A non-empty GUID must match an existing client; client rows are never created on
                // this path.
                if (clientGUID != Guid.Empty)
                {
                    DataSet ds = objClient.GetClientByGUID(clientGUID);
                    // Zero or several rows for the GUID both end in state 16 and skip the year
                    // section.
                    if (ds.Tables["ElnoVanClients"].Rows.Count != 1)
                    {
                        result = 16;
                    }
                    else
                    {
                        // m_ClientGUID is set before the office and number checks, so it is filled
                        // even when those checks fail.
                        this.m_ClientGUID = clientGUID;
                        foreach (DataRow dr in ds.Tables["ElnoVanClients"].Select())
                        {
                            // The stored office must equal the request's office; otherwise state
                            // 17.
                            int officeNumberOld = Utils.GetInt32(dr["OfficeNumber"], 0);
                            if (officeNumberOld != officeNumber)
                            {
                                result = 17;
                                break;
                            }
                            long clientNumberOld = Utils.GetLong(dr["ClientNumber"], 0);
                            // A client with no stored number that also receives number 0 cannot be
                            // identified by number, giving state 18.
                            if ((clientNumber == 0) && (clientNumberOld == 0))
                            {
                                result = 18;
                                break;
                            }
                            // A positive request number that differs from the stored one replaces
                            // it; for example stored 100 and sent 250 makes m_ClientNumber 250 and
                            // calls UpdateClient.
                            if ((clientNumber > 0) && (clientNumberOld != clientNumber))
                            {
                                this.m_ClientNumber = clientNumber;
                                // A failed update gives state 26 and skips the year section below.
                                if (objClient.UpdateClient(clientGUID, clientNumber) == false)
                                    result = 26;
                                if (result != 26)
                                    break;
                                else
                                {
                                    log.Warn("Error 26 occured because could not update client in database.");
                                    break;
                                }
                            }
                            else
                            {
                                // Request number 0, or the same number as stored, keeps the stored
                                // number; for example sent 0 with stored 100 gives m_ClientNumber
                                // 100.
                                this.m_ClientNumber = clientNumberOld;
                            }
                            // The loop body runs at most once, since the row count was checked to
                            // be exactly one.
                            break;
                        }
                    }
                }
                else
                {
                    // Das BilanzielleGeschäftsjahr wird nicht als Einschränkung berücksichtigt.
                    if (clientNumber == 0)
                    {
                        // Without a GUID a client number is required; state 18 skips the year
                        // section below.
                        result = 18;
                    }
                    this.m_ClientNumber = clientNumber;
                    // PRIBERO 2000 Mandant aus der XML - Datei in der Datapool - Datenbank suchen.
                    DataSet ds = objClient.GetClientByNumbers(clientNumber, officeNumber);
                    // No client with this number and office yet: one is created under a fresh
                    // GUID.
                    if (ds.Tables["ElnoVanClients"].Rows.Count == 0)
                    {
                        // Wenn es den Mandant noch nicht in der Datapool - Datenbank gibt wird er nun angelegt.
                        do
                        {
                            // Draws GUIDs until one is not in use by another client row.
                            this.m_ClientGUID = Guid.NewGuid();
                            ds = objClient.GetClientByGUID(m_ClientGUID);
                        } while (ds.Tables["ElnoVanClients"].Rows.Count > 0);
                        // The new client is stored with the request's client and office number.
                        objClient.InsertClient(this.m_ClientGUID, clientNumber, officeNumber);
                    }
                    else
                    {
                        foreach (DataRow dr in ds.Tables["ElnoVanClients"].Select())
                        {
                            // Takes the GUID of the first matching client row.
                            m_ClientGUID = (Guid)dr["ClientGUID"];
                            break;
                        }
                    }
                }
                // The year row is only touched when the client checks above all passed.
                if (result == 0)
                {
                    // Suchen des Bilanziellen Geschäftsjahres.
                    DataSet ds = objClient.GetClientYear(m_ClientGUID, jahr);
                    // More than one year row for the same client and year is cleared entirely and
                    // read again, which then leads to a fresh insert below.
                    if (ds.Tables["ElnoVanClientYear"].Rows.Count > 1)
                    {
                        // Zu viele beschädigte Bilanziellen Geschäftsjahr.
                        objClient.DeleteClientYear(m_ClientGUID, jahr);
                        ds = objClient.GetClientYear(m_ClientGUID, jahr);
                    }
                    // A newly inserted year starts with m_Gesperrt still false, so it is never
                    // reported as locked.
                    if (ds.Tables["ElnoVanClientYear"].Rows.Count == 0)
                    {
                        // Bilanzielles Geschäftsjahr anlegen.
                        objClient.InsertClientYear(m_ClientGUID, jahr);
                    }
                    else
                    {
                        foreach (DataRow dr in ds.Tables["ElnoVanClientYear"].Select())
                        {
                            // The column is cast straight to bool; a DBNull value throws and the
                            // catch returns 11.
                            m_Gesperrt = (bool)dr["Gesperrt"];
                            break;
                        }
                        // UpdateClientYear runs even for a locked year; a failed update gives 16.
                        result = (objClient.UpdateClientYear(m_ClientGUID, jahr) ? 0 : 16);
                        if ((result == 0) && (m_Gesperrt))
                        {
                            // A locked year gives 20 after the year row was updated.
                            result = 20;
                        }
                    }
                }
                return result;
            }
            catch (Exception)
            {
                // Any DAL exception becomes state 11.
                return 11;
            }
        }

        /// <summary>
        /// Parses semicolon-separated ART lines into the ElnoVanART structure and replaces the
        /// client's stored year data through DeleteJalleroTwin and SaveJalleroTwin.
        /// </summary>
        private int DispatchJalleroTwin(Guid clientGUID, int officeNumber, long clientNumber, short jahr, string daten)
        {
            // The byte count is zero only for an empty string, which gives state 21.
            byte[] byteArray = Encoding.UTF8.GetBytes(daten);
            if (byteArray.Length > 0)
            {
                try
                {
                    StoreDataToSqlServer objStore = new StoreDataToSqlServer(m_ConnectionString);
                    // GetDatenstrukturFrom supplies the table layout; the loop below removes any
                    // rows that came with it so only parsed lines remain.
                    DataTable dt = objStore.GetDatenstrukturFrom("ElnoVanART").Tables["ElnoVanART"];
                    // Walks from the end so positions still left in the collection keep their
                    // index when a row is removed.
                    for (int pos = (dt.Rows.Count - 1); pos >= 0; pos--)
                    {
                        dt.Rows[pos].Delete();
                    }

                    using (MemoryStream stream = new MemoryStream(byteArray))
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            while (sr.EndOfStream == false)
                            {
                                string record = sr.ReadLine();
                                // Empty lines are skipped without counting as an error.
                                if (record.Length > 0)
                                {
                                    // StringSplitOptions.None keeps empty fields, so field
                                    // positions stay fixed even when values are missing.
                                    string[] fields = record.Split(new char[] { ';' }, StringSplitOptions.None);
                                    // Lines with fewer than five fields stop the whole import with
                                    // state 22 and the line as error text.
                                    if (fields.Length >= 5)
                                    {
                                        // Lines whose first field is not a positive number, such
                                        // as header lines, are skipped silently.
                                        if (Utils.GetLong(fields[0], 0) > 0)
                                        {
                                            string[] artCodeParts = fields[2].Split(new char[] { '_' }, StringSplitOptions.None);
                                            // The code field must split into exactly three parts
                                            // with a first part longer than one character, and the
                                            // first field must be longer than three characters;
                                            // otherwise state 23 with the code as error text.
                                            if ((artCodeParts.Length == 3) && (artCodeParts[0].Length > 1) && (fields[0].Length > 3))
                                            {
                                                // The first three characters are the office and the
                                                // rest the client number: "0071234" gives office 7
                                                // and client 1234.
                                                int groupNumber = Utils.GetInt32(fields[0].Substring(0, 3), 0);
                                                long clientNumberFile = Utils.GetLong(fields[0].Substring(3), 0);
                                                int jahrFile = Utils.GetInt32(fields[1], 0);
                                                // Every line must belong to the checked office,
                                                // client and year; the first line that does not ends
                                                // the import with state 24.
                                                if ((groupNumber == officeNumber) && (clientNumberFile == clientNumber) && (jahrFile == jahr))
                                                {
                                                    // The first character of the first code part is
                                                    // dropped: "T12_3_45" gives table 12, column 3 and
                                                    // row 45.
                                                    int tableNumber = Utils.GetInt32(artCodeParts[0].Substring(1), 0);
                                                    int rowNumber = Utils.GetInt32(artCodeParts[2], 0);
                                                    int columnNumber = Utils.GetInt32(artCodeParts[1], 0);
                                                    decimal numValue = Utils.GetDecimal(fields[3], 0);
                                                    int sequence = Utils.GetInt32(fields[4], 0);
                                                    int dataType = Utils.GetInt32(fields[5], 0);
                                                    DataRow dr = dt.NewRow();
                                                    dr["ClientGUID"] = clientGUID;
                                                    dr["Jahr"] = jahr;
                                                    dr["Tabelle"] = tableNumber;
                                                    dr["Zeile"] = rowNumber;
                                                    dr["Spalte"] = columnNumber;
                                                    dr["Sequenz"] = sequence;
                                                    dr["NumValue"] = numValue;
                                                    dt.Rows.Add(dr);
                                                }
                                                else
                                                {                                            
                                                    // Returning here leaves the stored data untouched,
                                                    // because the delete runs only after all lines were
                                                    // read.
                                                    this.m_ErrorInfo = fields[0];
                                                    return 24;
                                                }
                                            }
                                            else
                                            {
                                                this.m_ErrorInfo = fields[2];
                                                return 23;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.m_ErrorInfo = record;
                                        return 22;
                                    }
                                }
                            }
                        }
                    }
                    // Existing rows for this client and year are removed first, then the parsed
                    // table is saved; SaveJalleroTwin's result becomes the state.
                    if (objStore.DeleteJalleroTwin(clientGUID, jahr))
                    {
                        return objStore.SaveJalleroTwin(dt);
                    }
                    else
                    {
                        log.Warn("Error occured while dispachting JalleroTwin. Error 26 occured because could not delete from database.");
                        // If the delete fails nothing is saved and state 26 is returned.
                        return 26;
                    }
                }
                catch (Exception ex)
                {                    
                    this.m_ErrorInfo = string.Format("Error: {0}", (ex.Message + "\n\n" + ex.StackTrace));
                    // Any exception while parsing or storing gives state 25 with message and stack
                    // trace.
                    return 25;
                }
            }
            else
            {
                // An empty payload gives state 21.
                return 21;
            }
        }

        /// <summary>
        /// Daten der CH-Version übertragen
        /// </summary>
        public int DispatchDaldaRia(Guid clientGUID, int officeNumber, long clientNumber, short jahr, string daten)
        {
            // Starts at 0 and is overwritten by the delete and save steps; parse errors return
            // directly instead of setting it.
            int state = 0;

            int lines = 0;

            // An empty payload gives state 21 without touching the database.
            byte[] byteArray = Encoding.UTF8.GetBytes(daten);
            if (byteArray.Length > 0)
            {
                try
                {
                    StoreDataToSqlServer objStore = new StoreDataToSqlServer(m_ConnectionString);
                    // Two target tables are prepared: ART values for the first part of the payload
                    // and animal inventory rows for the part after the marker line.
                    DataTable dt = objStore.GetDatenstrukturFrom("ElnoVanART").Tables["ElnoVanART"];
                    for (int pos = (dt.Rows.Count - 1); pos >= 0; pos--)
                    {
                        dt.Rows[pos].Delete();
                    }

                    DataTable inventory = objStore.GetDatenstrukturFrom("ElnoVanInventar").Tables["ElnoVanInventar"];
                    for (int pos = (inventory.Rows.Count - 1); pos >= 0; pos--)
                    {
                        inventory.Rows[pos].Delete();
                    }

                    // Codes listed as old mark data from a sender that must not be imported; one
                    // such code rejects the whole payload.
                    List<string> OldCodes = this.GetOldCodes();

                    bool isOldApp = false;

                    bool animalInventory = false;

                    string record = "";

                    using (MemoryStream stream = new MemoryStream(byteArray))
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            while (sr.EndOfStream == false)
                            {
                                record = sr.ReadLine();
                                if (record.Length > 0)
                                {
                                    // The marker line switches parsing to inventory rows for every
                                    // line after it; the marker line itself is not parsed.
                                    if (record.Contains("[AnimalInventoryList]"))
                                    {
                                        animalInventory = true;
                                    }
                                    else
                                    {
                                        lines += 1;
                                        if (!animalInventory)
                                        {
                                            List<string> fields = new List<string>(record.Split(new char[] { ';' }, StringSplitOptions.None));
                                            // ART lines need at least six fields here, one more
                                            // than in the older ART parser, otherwise state 22.
                                            if (fields.Count >= 6)
                                            {
                                                if (Utils.GetLong(fields[0], 0) > 0)
                                                {
                                                    string[] artCodeParts = fields[2].Split(new char[] { '_' }, StringSplitOptions.None);
                                                    if ((artCodeParts.Length == 3) && (artCodeParts[0].Length > 1) && (fields[0].Length > 3))
                                                    {
                                                        int groupNumber = Utils.GetInt32(fields[0].Substring(0, 3), 0);
                                                        long clientNumberFile = Utils.GetLong(fields[0].Substring(3), 0);
                                                        int jahrFile = Utils.GetInt32(fields[1], 0);
                                                        if ((groupNumber == officeNumber) && (clientNumberFile == clientNumber) && (jahrFile == jahr))
                                                        {                                                            

                                                            // The comparison is exact and case-sensitive against
                                                            // the whole code field; the break stops reading the
                                                            // payload altogether.
                                                            if (OldCodes.Contains(fields[2]))
                                                            {
                                                                isOldApp = true;
                                                                log.Debug("DispatchDaldaRia ART-Table to Datatable => Found an old code: " + fields[2]);
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                log.Debug("DispatchDaldaRia ART-Table to Datatable => Line is ok: " + fields[2]);

                                                                // go on with the dispatching

                                                                int tableNumber = Utils.GetInt32(artCodeParts[0].Substring(1), 0);
                                                                int rowNumber = Utils.GetInt32(artCodeParts[2], 0);
                                                                int columnNumber = Utils.GetInt32(artCodeParts[1], 0);
                                                                decimal numValue = Utils.GetDecimal(fields[3], 0);
                                                                int sequence = Utils.GetInt32(fields[4], 0);
                                                                int dataType = Utils.GetInt32(fields[5], 0);
                                                                // Trailing blank fields are dropped, but never below
                                                                // seven, so a text field at position 6 is kept even
                                                                // when blank.
                                                                while (fields.Count > 7)
                                                                {
                                                                    if (fields[fields.Count - 1].Trim().Length == 0)

                                                                    {
                                                                        fields.RemoveAt(fields.Count - 1);
                                                                    }
                                                                    else
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                                // Fields from position 6 on are text that contained
                                                                // semicolons; they are joined again with "; ". For
                                                                // "0071234;2023;T1_2_3;5.5;1;0;a;b;;" the two
                                                                // trailing blanks are removed and the text becomes
                                                                // "a; b".
                                                                string strTextValue = (fields.Count > 6) ? Utils.GetString(fields[6], string.Empty) : string.Empty;
                                                                if (fields.Count > 6)
                                                                {
                                                                    strTextValue = string.Join("; ", fields.ToArray(), 6, fields.Count - 6).Trim();
                                                                }
                                                                DataRow dr = dt.NewRow();
                                                                dr["ClientGUID"] = clientGUID;
                                                                dr["Jahr"] = jahr;
                                                                dr["Tabelle"] = tableNumber;
                                                                dr["Zeile"] = rowNumber;
                                                                dr["Spalte"] = columnNumber;
                                                                dr["Sequenz"] = sequence;
                                                                // NumValue is only set when the numeric field is not
                                                                // blank, so a blank value leaves the column unset
                                                                // rather than storing 0.
                                                                if (fields[3].ToString().Trim().Length != 0)
                                                                {
                                                                    dr["NumValue"] = numValue;
                                                                }
                                                                // TextValue is likewise set only when some text
                                                                // remains after trimming.
                                                                if (strTextValue.Trim().Length != 0)
                                                                {
                                                                    dr["TextValue"] = strTextValue.Trim();
                                                                }
                                                                dt.Rows.Add(dr);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            this.m_ErrorInfo = fields[0];
                                                            return 24;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.m_ErrorInfo = fields[2];
                                                        return 23;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                this.m_ErrorInfo = record;
                                                return 22;
                                            }
                                        }
                                        else
                                        {
                                            List<string> fields = new List<string>(record.Split(new char[] { ';' }, StringSplitOptions.None));
                                            // Inventory lines need at least 21 fields; fewer gives
                                            // state 22 with the line as error text.
                                            if (fields.Count >= 21)
                                            {
                                                // Lines whose first field is not a positive number
                                                // are skipped silently, as in the ART part.
                                                if (Utils.GetLong(fields[0], 0) > 0)
                                                {
                                                    int groupNumber = Utils.GetInt32(fields[0].Substring(0, 3), 0);
                                                    long clientNumberFile = Utils.GetLong(fields[0].Substring(3), 0);
                                                    int jahrFile = Utils.GetInt32(fields[1], 0);
                                                    Guid copyOfInventoryID = Guid.Empty;
                                                    // Type and class are parsed with 1 passed as the
                                                    // fallback, the other values through the Utils
                                                    // helpers.
                                                    int inventoryArt = Utils.GetInt32(fields[3], 1);
                                                    int inventoryClass = Utils.GetInt32(fields[4], 1);
                                                    string belegNummer = Utils.GetString(fields[5]);
                                                    string text = Utils.GetString(fields[6]).Trim();
                                                    string From = Utils.GetString(fields[7]);
                                                    string to = Utils.GetString(fields[8]);
                                                    string costcenter = Utils.GetString(fields[9]);
                                                    int animalCategrory = Utils.GetInt32(fields[10]);
                                                    int animalUnit = Utils.GetInt32(fields[11]);
                                                    int animalCount = Utils.GetInt32(fields[12]);
                                                    decimal animalWeight = Utils.GetDecimal(fields[13]);
                                                    decimal price = Utils.GetDecimal(fields[14]);
                                                    decimal amount = Utils.GetDecimal(fields[15]);
                                                    bool isRichtPrice = Utils.GetBool(fields[16], false);
                                                    bool isBuchbar = Utils.GetBool(fields[17], true);
                                                    DateTime? lastchanged_at = Utils.GetDateTimeNullable(fields[18]);
                                                    DateTime? letzteBuchung_at = Utils.GetDateTimeNullable(fields[19]);
                                                    DateTime? createdDate_at = Utils.GetDateTimeNullable(fields[20]);

                                                    // Inventory lines must also belong to the checked
                                                    // office, client and year, otherwise state 24.
                                                    if ((groupNumber == officeNumber) && (clientNumberFile == clientNumber) && (jahrFile == jahr))
                                                    {
                                                        log.Debug(string.Format("DispatchDaldaRia AnimalInventory to Datatable => Line is ok: {0}", animalCategrory));

                                                        // go on with the dispatching

                                                        DataRow dr = inventory.NewRow();
                                                        // Each row gets a fresh InventarID;
                                                        // KopieVonInventarID is always Guid.Empty on this
                                                        // path.
                                                        dr["InventarID"] = Guid.NewGuid();
                                                        dr["ClientGUID"] = clientGUID;
                                                        dr["KopieVonInventarID"] = copyOfInventoryID;
                                                        dr["InventarArt"] = inventoryArt;
                                                        dr["InventarKlasse"] = inventoryClass;
                                                        // jahrFile equals jahr at this point because of the
                                                        // check above.
                                                        dr["Jahr"] = jahrFile;
                                                        dr["Belegnummer"] = belegNummer;
                                                        dr["Buchungstext"] = text;
                                                        dr["Konto"] = From;
                                                        dr["Gegenkonto"] = to;
                                                        dr["Kostenträger"] = costcenter;
                                                        dr["Tierkategorie"] = animalCategrory;
                                                        dr["Einheit"] = animalUnit;
                                                        dr["Anzahl"] = animalCount;
                                                        dr["Gewicht"] = animalWeight;
                                                        dr["Preis"] = price;
                                                        dr["Betrag"] = amount;
                                                        dr["IsRichtpreis"] = isRichtPrice;
                                                        // CreateTS is the receiver's local time at parse
                                                        // time, not a value from the payload.
                                                        dr["CreateTS"] = DateTime.Now;
                                                        // Every imported inventory row carries this same
                                                        // fixed ProgramId.
                                                        dr["ProgramId"] = Guid.Parse("D71CA381-D738-43A4-9445-7F035A57BF67");

                                                        inventory.Rows.Add(dr);
                                                    }
                                                    else
                                                    {
                                                        this.m_ErrorInfo = fields[0];
                                                        return 24;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A short inventory line aborts the import before
                                                // any delete, leaving stored data unchanged.
                                                m_ErrorInfo = record;
                                                return 22;
                                            }
                                        }

                                    }
                                }
                            }

                        }
                    }
                    // An old code rejects the whole payload with 28 before anything is deleted or
                    // saved.
                    if (isOldApp)
                    {
                        return 28;
                    }


                    // delete and update ART Data

                    if (objStore.DeleteARTDaldaRia(clientGUID, jahr))
                    {
                        // Existing ART rows for this client and year are removed before the new
                        // ones are stored.
                        log.Warn("Update ARTTable with DaldaRia data.");
                        // UpdateARTDaldaRia's result becomes the state.
                        state = objStore.UpdateARTDaldaRia(dt);
                    }
                    else
                    {
                        log.Warn("Error occured while deleting ART Data. Error 26 occured because could not delete ATE Data from ART-Table.");
                        state = 26;
                    }


                    // delete and update animalinventory data

                    if (objStore.DeleteDaldaRiaTierinventar(clientGUID, jahr))
                    {
                        log.Warn("Update InventarTable with DaldaRia Animalinventory data.");
                        // The inventory part runs even when the ART part failed; its state is only
                        // taken when the ART part returned 0. ART 0 and inventory 5 give 5; ART 26
                        // and inventory 3 stay 26.
                        int inventoryState = objStore.UpdateDaldaRiaTierInventar(inventory);
                        if (state == 0) state = inventoryState;
                    }
                    else
                    {
                        log.Warn("Error occured while deleting Animalinventory Data. Error 29 occured because could not delete Animalinventory Data from Inventary-Table.");
                        // A failed inventory delete gives 29 and overrides any earlier state,
                        // including 26 from the ART part.
                        state = 29;
                    }

                }
                catch (Exception ex)
                {
                    this.m_ErrorInfo = string.Format("Error: {0}", (ex.Message + "\n\n" + ex.StackTrace));
                    // An exception anywhere gives 25 with message and stack trace, even after the
                    // ART part was already saved.
                    state = 25;
                }
            }
            else
            {
                // An empty payload gives state 21.
                state = 21;
            }
            return state;
        }

        /// <summary>
        /// Splits an XML payload into its ART section and two journal sections, imports the ART
        /// lines through DispatchEInventar, then stores the journals through ElnoVanBizToDatapool
        /// and SaveElnoVanBiz.
        /// </summary>
        private int DispatchEInventarAll(Guid clientGUID, int officeNumber, long clientNumber, short jahr, string daten)
        {
            int state = 0;
            // Without an ARTDaten element the whole payload text is parsed as ART lines.
            string ElnoVanBizJournal = daten;
            XmlCDataSection journalData = null;
            XmlCDataSection journalAnalyticalData = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external resources such as DTDs while
                // parsing.
                doc.XmlResolver = null;
                // Text that is not well-formed XML throws here and ends in the catch with state
                // 11.
                doc.LoadXml(daten);

                // The indexer returns the first child element of the root with this name, or null.
                XmlNode node = doc.DocumentElement["ARTDaten"];
                if (node != null)
                {
                    ElnoVanBizJournal = node.InnerText;
                }
                // The ART data is deleted and saved here, before the journal sections are
                // examined, so a later journal error leaves the new ART data in place.
                state = DispatchEInventar(clientGUID, officeNumber, clientNumber, jahr, ElnoVanBizJournal);
                if (state != 0)
                {
                    // ART-Dispatching is already not OK!
                    return state;
                }

                node = doc.DocumentElement["Journal"];
                if (node != null)
                {
                    // Each journal's text is wrapped in a CDATA section because
                    // ElnoVanBizToDatapool takes its journals in that form.
                    journalData = new XmlDocument().CreateCDataSection(node.InnerText);
                }
                node = doc.DocumentElement["JournalAnalytical"];
                if (node != null)
                {
                    journalAnalyticalData = new XmlDocument().CreateCDataSection(node.InnerText);
                }
                // Both journal sections must be present; if either is missing the result is 11
                // with a fixed message.
                if ((journalData != null) && (journalAnalyticalData != null))
                {

                    byte[] byteArrayJournal = Encoding.UTF8.GetBytes(journalData.InnerText);
                    byte[] byteArrayAnalytical = Encoding.UTF8.GetBytes(journalAnalyticalData.InnerText);
                    // If either journal text is empty, nothing more is stored and the state from
                    // the ART step, which is 0 here, is returned.
                    if ((byteArrayJournal.Length > 0) && (byteArrayAnalytical.Length > 0))
                    {
                        ElnoVanBizToDatapool objElnoVanBiz = new ElnoVanBizToDatapool();
                        StoreDataToSqlServer objStore = new StoreDataToSqlServer(m_ConnectionString);
                        // The four table layouts are loaded from the store and emptied the same
                        // way as in the ART parsers.
                        DataTable dtElnoVanART = objStore.GetDatenstrukturFrom("ElnoVanART").Tables["ElnoVanART"];
                        for (int pos = (dtElnoVanART.Rows.Count - 1); pos >= 0; pos--)
                        {
                            dtElnoVanART.Rows[pos].Delete();
                        }
                        DataTable dtElnoVanAccounts = objStore.GetDatenstrukturFrom("ElnoVanAccounts").Tables["ElnoVanAccounts"];
                        for (int pos = (dtElnoVanAccounts.Rows.Count - 1); pos >= 0; pos--)
                        {
                            dtElnoVanAccounts.Rows[pos].Delete();
                        }
                        DataTable dtElnoVanAccountsAnalytical = objStore.GetDatenstrukturFrom("ElnoVanAccountsAnalytical").Tables["ElnoVanAccountsAnalytical"];
                        for (int pos = (dtElnoVanAccountsAnalytical.Rows.Count - 1); pos >= 0; pos--)
                        {
                            dtElnoVanAccountsAnalytical.Rows[pos].Delete();
                        }

                        DataTable dtElnoVanFixedAssets = objStore.GetDatenstrukturFrom("ElnoVanFixedAssets").Tables["ElnoVanFixedAssets"];
                        for (int pos = (dtElnoVanFixedAssets.Rows.Count - 1); pos >= 0; pos--)
                        {
                            dtElnoVanFixedAssets.Rows[pos].Delete();
                        }


                        objElnoVanBiz.Journal = journalData;
                        // The year and client GUID given to ElnoVanBizToDatapool are the values
                        // checked by CheckMandantCredentials.
                        objElnoVanBiz.BusinessYear = jahr;
                        objElnoVanBiz.ClientGUID = clientGUID;
                        objElnoVanBiz.Journal = journalData;
                        objElnoVanBiz.JournalAnalytical = journalAnalyticalData;
                        // The journal tables are built by ElnoVanBizToDatapool, and its Error
                        // property, not the return value, carries the state.
                        DataTable dtJournal = objElnoVanBiz.GetDataTableJournal(objStore);
                        state = objElnoVanBiz.Error;
                        if (state == 0)
                        {
                            // The analytical journal is built only when the plain journal
                            // succeeded.
                            DataTable dtJournalAnalytical = objElnoVanBiz.GetDataTableJournalAnalytical(objStore);
                            state = objElnoVanBiz.Error;
                            if (state == 0)
                            {
                                // Existing eInventar data for this client and year is removed
                                // before SaveElnoVanBiz stores all six tables; its result becomes
                                // the state.
                                if (objStore.DeleteElnoVanBizFromEInventar(clientGUID, jahr))
                                {
                                    state = objStore.SaveElnoVanBiz(dtElnoVanART, dtJournal, dtJournalAnalytical, dtElnoVanAccounts, dtElnoVanAccountsAnalytical, dtElnoVanFixedAssets);
                                }
                                else
                                {
                                    log.Warn("Error occured while dispachting eInventar. Error 26 occured because could not delete from database.");
                                    // A failed delete skips the save and gives state 26.
                                    state = 26;
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.m_ErrorInfo = "Keine Journal und keine JournalAnalytical Daten (Interne Lieferungen) da!";
                    state = 11;
                }
            }
            catch (Exception ex)
            {
                this.m_ErrorInfo = string.Format("Error: {0}", (ex.Message + "\n\n" + ex.StackTrace));
                // Unlike the other dispatch methods, an exception here gives 11 rather than 25.
                state = 11;
            }

            return state;
        }
        
        /// <summary>
        /// Parses ART lines with the same rules as the ART part of DispatchDaldaRia, without an
        /// inventory section, and replaces the client's year data through DeleteEInventar and
        /// SaveEInventar.
        /// </summary>
        private int DispatchEInventar(Guid clientGUID, int officeNumber, long clientNumber, short jahr, string daten)
        {
            // Declared outside the loop so the catch block can report the line being parsed when
            // an exception occurs.
            string record = string.Empty;

            // An empty ART text gives state 21.
            byte[] byteArray = Encoding.UTF8.GetBytes(daten);

            if (byteArray.Length > 0)
            {
                try
                {
                    StoreDataToSqlServer objStore = new StoreDataToSqlServer(m_ConnectionString);
                    DataTable dt = objStore.GetDatenstrukturFrom("ElnoVanART").Tables["ElnoVanART"];
                    for (int pos = (dt.Rows.Count - 1); pos >= 0; pos--)
                    {
                        dt.Rows[pos].Delete();
                    }

                    // The list is rebuilt from the resource on each call.
                    List<string> OldCodes = this.GetOldCodes();
                    log.Debug(string.Format("DispatchEInventar => Old Codes loaded. Count: {0}", OldCodes.Count));

                    bool isOldApp = false;

                    using (MemoryStream stream = new MemoryStream(byteArray))
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            while (sr.EndOfStream == false)
                            {
                                record = sr.ReadLine();
                                if (record.Length > 0)
                                {
                                    List<string> fields = new List<string>(record.Split(new char[] { ';' }, StringSplitOptions.None));
                                    // At least six fields are required, otherwise state 22 with
                                    // the line as error text.
                                    if (fields.Count >= 6)
                                    {
                                        // Lines whose first field is not a positive number are
                                        // skipped without error.
                                        if (Utils.GetLong(fields[0], 0) > 0)
                                        {
                                            string[] artCodeParts = fields[2].Split(new char[] { '_' }, StringSplitOptions.None);
                                            // Same code and first-field rules as in the other ART
                                            // parsers; a failure gives 23 with the code as error
                                            // text.
                                            if ((artCodeParts.Length == 3) && (artCodeParts[0].Length > 1) && (fields[0].Length > 3))
                                            {
                                                int groupNumber = Utils.GetInt32(fields[0].Substring(0, 3), 0);
                                                long clientNumberFile = Utils.GetLong(fields[0].Substring(3), 0);
                                                int jahrFile = Utils.GetInt32(fields[1], 0);
                                                // Office, client and year must match the checked
                                                // values, otherwise 24 with the first field as error
                                                // text.
                                                if ((groupNumber == officeNumber) && (clientNumberFile == clientNumber) && (jahrFile == jahr))
                                                {

                                                        // One old code stops reading and rejects the whole
                                                        // payload with 28 after the loop.
                                                        if (OldCodes.Contains(fields[2]))
                                                        {
                                                            isOldApp = true;
                                                            log.Debug("DispatchEInventar => Found an old code: " + fields[2]);
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            log.Debug("DispatchEInventar => Line is ok: " + fields[2]);

                                                            // go on with the dispatching

                                                            int tableNumber = Utils.GetInt32(artCodeParts[0].Substring(1), 0);
                                                            int rowNumber = Utils.GetInt32(artCodeParts[2], 0);
                                                            int columnNumber = Utils.GetInt32(artCodeParts[1], 0);
                                                            decimal numValue = Utils.GetDecimal(fields[3], 0);
                                                            int sequence = Utils.GetInt32(fields[4], 0);
                                                            int dataType = Utils.GetInt32(fields[5], 0);
                                                            // Trailing blank fields are removed down to seven so
                                                            // the joined text has no trailing separators.
                                                            while (fields.Count > 7)
                                                            {
                                                                if (fields[fields.Count - 1].Trim().Length == 0)

                                                                {
                                                                    fields.RemoveAt(fields.Count - 1);
                                                                }
                                                                else
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                            // Fields from position 6 on are joined with "; "
                                                            // into one text value, as in DispatchDaldaRia.
                                                            string strTextValue = (fields.Count > 6) ? Utils.GetString(fields[6], string.Empty) : string.Empty;
                                                            if (fields.Count > 6)
                                                            {
                                                                strTextValue = string.Join("; ", fields.ToArray(), 6, fields.Count - 6).Trim();
                                                            }
                                                            DataRow dr = dt.NewRow();
                                                            dr["ClientGUID"] = clientGUID;
                                                            dr["Jahr"] = jahr;
                                                            dr["Tabelle"] = tableNumber;
                                                            dr["Zeile"] = rowNumber;
                                                            dr["Spalte"] = columnNumber;
                                                            dr["Sequenz"] = sequence;
                                                            // NumValue and TextValue are only set when their
                                                            // source is not blank.
                                                            if (fields[3].ToString().Trim().Length != 0)
                                                            {
                                                                dr["NumValue"] = numValue;
                                                            }
                                                            if (strTextValue.Trim().Length != 0)
                                                            {
                                                                dr["TextValue"] = strTextValue.Trim();
                                                            }
                                                            dt.Rows.Add(dr);
                                                        }
                                                }
                                                else
                                                {
                                                    this.m_ErrorInfo = fields[0];
                                                    return 24;
                                                }
                                            }
                                            else
                                            {
                                                this.m_ErrorInfo = fields[2];
                                                return 23;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.m_ErrorInfo = record;
                                        return 22;
                                    }
                                }
                            }
                        }
                    }

                    // Returning 28 here leaves the stored eInventar data untouched.
                    if (isOldApp)
                    {
                        return 28; 
                    }

                    // The delete runs only after every line was accepted; SaveEInventar's result
                    // becomes the state.
                    if (objStore.DeleteEInventar(clientGUID, jahr))
                    {
                        return objStore.SaveEInventar(dt);
                    }
                    else
                    {
                        // A failed delete gives 26 without saving.
                        return 26;
                    }
                }
                catch (Exception ex)
                {                    
                    // The error text includes the line being parsed when the exception occurred,
                    // between message and stack trace.
                    this.m_ErrorInfo = string.Format("Error: {0}", (ex.Message + "\r\n\r\n" + record + "\n\n" + ex.StackTrace));
                    return 25;
                }
            }
            else
            {
                return 21;
            }
        }

        /// <summary>
        /// Reads a DataSet serialized as XML and bulk-copies it for the given year; no client check
        /// from the earlier steps is applied here.
        /// </summary>
        private int DispatchATShared(short jahr, string daten)
        {
            // An empty payload gives 21 without touching the database.
            if (daten.Length > 0)
            {
                try
                {
                    // XmlSerializer reads the payload as a serialized DataSet; malformed XML
                    // throws and gives 25.
                    XmlSerializer ser = new XmlSerializer(typeof(DataSet));
                    Object obj = null;
                    using (StringReader reader = new StringReader(daten))
                    {
                        obj = ser.Deserialize(reader);
                    }
                    // The as-cast yields null if the deserialized object is not a DataSet, and
                    // that null is passed on to BulkcopyATShared.
                    DataSet dataSet = obj as DataSet;
                    // BulkcopyATShared's result becomes the state.
                    return new StoreDataToSqlServer(m_ConnectionString).BulkcopyATShared(jahr, dataSet);
                }
                catch (Exception ex)
                {
                    this.m_ErrorInfo = string.Format("Error: {0}", (ex.Message + "\n\n" + ex.StackTrace));
                    return 25;
                }
            }
            else
            {
                return 21;
            }
        }        

        /// <summary>
        /// Builds the list of codes that mark data from an old sender, read from the embedded
        /// resource text.
        /// </summary>
        private List<string> GetOldCodes()
        {
            List<string> OldCodes = new List<string>();

            // The reader works on the resource string in memory.
            StringReader strmReader = new StringReader(Resources.ReceiverResources.oldcodes);

            while (true)
            {
                // ReadLine returns null once the text is used up, which ends the loop.
                String sLine = strmReader.ReadLine();
                if (sLine == null)
                    break;
                // Every line is added as it is, including empty ones, and matched exactly against
                // the whole code field by the callers.
                OldCodes.Add(sLine);
            }

            return OldCodes;
        }
    }
}
