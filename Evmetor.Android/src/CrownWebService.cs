/*
 * Connects the driver app to the remote driver service for loads, vehicle status changes,
 * signatures, claims, manifests, bills of lading, PDFs and emails. Each method opens its own
 * service connection in a using block, attaches the shared header and wraps the stored token in an
 * AuthorizeRequest. Most inputs and outputs are static members of TMSConnector, such as the
 * current driver, the selected load, subloads and vehicle, the signature cache, agreements and
 * email lists. Those selections must be in place before the status, signature, claim and PDF
 * calls. The load fetch turns a DataSet of up to four tables into Load and Vehicle objects, driver
 * details, extra emails and instructions. Status and signature calls that succeed then reload and
 * refresh the loads through TMSConnector.
 */
using System.Net;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Web;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using System.Linq;
using Android.Util;
using System.Data;
using Android.Graphics;
using Evmetor.Android.Model;
using Evmetor.Android.androidServer;
using Evmetor.Android.Utility;
using System;

namespace Evmetor.Android
{
    /// <summary>
    /// Wraps the DriverPortal SOAP client. Every call opens a new connection, sets the "evmetor"
    /// EPOD header and passes the stored login token.
    /// </summary>
    public class CrownWebService
    {
        /// <summary>
        /// One header instance is built in the constructor and assigned to every connection this
        /// object opens, so all calls carry the same name value.
        /// </summary>
        EPODHeader header;
        /// <summary>
        /// Kept only so that both load-refresh helpers can pass it on to TMSConnector.
        /// </summary>
        Context context;

        /// <summary>
        /// Token sent with every request. The constructor loads it from shared preferences, and
        /// signOn replaces it after a successful login or token check.
        /// </summary>
        string loginToken = string.Empty;

        /// <summary>
        /// Reads any saved token at construction, so a new instance can make calls before signOn
        /// runs. A missing preference leaves whatever GetString returns for that key.
        /// </summary>
        public CrownWebService(Context context)
        {
            this.context = context;
            this.header = new EPODHeader() { Name = "evmetor" };
            loginToken = new SharedPreferenceHelper(context).GetString("LoginToken");
        }

        /// <summary>
        /// Returns true when a usable token is in place. With no driver token it logs in with the
        /// stored username and password. With a token it asks the server to verify it. Only the
        /// login path sets TMSConnector.SignOnMessage, and only the verify path can let a network
        /// exception escape.
        /// </summary>
        public bool signOn()
        {
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                //If there is no stored driver token get the login information from user
                if (string.IsNullOrEmpty(TMSConnector.CurrentDriver.Token))
                {
                    // Declared outside the try because the catch returns, so the code below reads
                    // it only after a successful call.
                    LoginResponse loginResponse;
                    try
                    {
                        loginResponse = serviceConnection.Login(new LoginRequest { username = TMSConnector.CurrentDriver.UserName, password = TMSConnector.CurrentDriver.Password });
                    }
                    catch (Exception) //Username and password do not throw an error, it will only throw an error if the server can't even be reached.
                    {
                        // Returning here skips the credential clearing below, so after a network
                        // failure the username and password are kept for the next attempt.
                        return false;
                    }
                    //If the option to save password is off then clear the stored password
                    if (!TMSConnector.CurrentDriver.shouldSavePassword)
                    {
                        // Runs whether the login succeeded or not. With saving turned off, the
                        // driver must enter the credentials again even after a rejected attempt.
                        TMSConnector.CurrentDriver.UserName = string.Empty;
                        TMSConnector.CurrentDriver.Password = string.Empty;
                    }
                    // Only LoginStatus.Success counts. Every other status drops to the failure
                    // branch with the same message.
                    if (loginResponse.status == LoginStatus.Success)
                    {
                        // The token goes into this instance for later calls and onto the driver,
                        // and SaveDriver persists the driver with the new token.
                        loginToken = loginResponse.authToken;
                        TMSConnector.CurrentDriver.Token = this.loginToken;
                        TMSConnector.SaveDriver();
                        return true;
                    }
                    else
                    {
                        // Text for the UI to show. The same message covers every non-success
                        // status, so it does not tell an expired session apart from wrong
                        // credentials.
                        TMSConnector.SignOnMessage = "Unable to sign on. Either your session is expired or incorrect credentials were entered.";
                        return false;
                    }
                }
                else //Use the stored driver token
                {
                    // Unlike Login above, this call is not inside a try, so an unreachable server
                    // throws to the caller instead of returning false.
                    if (serviceConnection.VerifyToken(new AuthorizeRequest { token = TMSConnector.CurrentDriver.Token }))
                    {
                        // The verified driver token replaces the one read from preferences in the
                        // constructor.
                        this.loginToken = TMSConnector.CurrentDriver.Token;
                        return true;
                    }
                    else
                    {
                        // Clears the token in memory only, because SaveDriver is not called on
                        // this path. The next signOn on this driver therefore takes the login
                        // branch with whatever credentials are still stored.
                        TMSConnector.CurrentDriver.Token = string.Empty;
                    }
                }
                // Reached only after a token is rejected, since the other branches return earlier.
                return false;
            }
        }

        /// <summary>
        /// The fetch and the row parsing both run inside Task.Run. Any exception is logged, and the
        /// list built so far is returned, which may be empty or hold only the rows read before the
        /// failure.
        /// </summary>
        public async Task<List<EmailListItem>> getLocationEmailList(int loadID)
        {
                var locationEmailList = new List<EmailListItem>();
                try
                {
                    using (var serviceConnection = new DriverPortal())
                    {
                        serviceConnection.EPODHeaderValue = header;
                        await Task.Run(() =>
                        {
                            // The load id is sent as given. The reply's first table is expected to
                            // hold Type, Code, Email, WorkFlow and IsPrimaryEmail columns.
                            var data = serviceConnection.GetLocationEmailList(new AuthorizeRequest { token = loginToken }, loadID);

                            // If data or table 0 is null, emailRows is null and the foreach
                            // throws. The catch below handles it.
                            var emailRows = data?.Tables[0]?.Rows;

                            foreach (DataRow row in emailRows)
                            {
                                var newLocationEmail = new EmailListItem();
                                // The ToString calls turn a DBNull cell into an empty string, so
                                // the text fields never throw on missing values.
                                newLocationEmail.Type = row["Type"].ToString();
                                newLocationEmail.Code = row["Code"].ToString();
                                newLocationEmail.Email = row["Email"].ToString();
                                // Only the exact text "Delivery" maps to Dropoff. "Pickup",
                                // "delivery" in lower case, an empty cell and any other value all
                                // map to Pickup.
                                newLocationEmail.WorkFlow = (row["WorkFlow"].ToString() == "Delivery") ? Workflow.Dropoff : Workflow.Pickup;
                                // Unlike the text columns, a DBNull here makes Convert.ToBoolean
                                // throw InvalidCastException. The catch then stops parsing, and
                                // rows already added stay in the list.
                                newLocationEmail.IsPrimaryEmail = Convert.ToBoolean(row["IsPrimaryEmail"]);
                                locationEmailList.Add(newLocationEmail);
                            }

                        });
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text is logged under the "TMSLogger" tag. Callers get no
                    // other sign of the failure.
                    Log.Debug("TMSLogger", ex.ToString());
                }
                return locationEmailList;
        }


        /// <summary>
        /// Gets all the loads and vehicles for these loads from the server and loads them into a list.
        /// </summary>
        /// <returns>returns a list of loads</returns>
        public async Task<List<Load>> getLoadsFromServer()
        {
            // Both lists are filled by the staged background tasks below. Each await finishes one
            // stage before the next starts, so no two tasks touch them at once.
            var loads = new List<Load>();
            var vehicles = new List<Vehicle>();

            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                
                // The network call itself runs on the caller's thread before the first await. Only
                // the parsing moves to background tasks. The returned DataSet is read as table 0
                // for vehicle rows with their load columns, table 1 for the driver, table 2 for
                // extra emails and an optional table 3 for instructions.
                var results = serviceConnection.GetLoads(new AuthorizeRequest { token = loginToken });

                Log.Debug("TMSLogger", "Calling Web Method GetLoads()");
                // Breaking up the loads, drivers, and vehicle loading so that the UI isn't freezing;

                await Task.Run(() => { 

                // Holds the previous row's LoadID. A Load is created only when the id changes, so
                // rows of one load must be next to each other. For example, rows A, A, B give two
                // loads, but A, B, A gives three, with A listed twice.
                string loadID = "";
                foreach (DataRow row in results.Tables[0].Rows)
                {

                    // Each row yields exactly one Vehicle. Status takes the first character, so an
                    // empty VehicleStatus throws IndexOutOfRangeException. Only
                    // DriverCanceledStatus and ClaimStatus turn DBNull into a space. A DBNull in
                    // the Boolean.Parse columns becomes an empty string and throws
                    // FormatException.
                    vehicles.Add(new Vehicle
                    {
                        LoadID = row["LoadID"].ToString(),
                        OriginType = row["OriginType"].ToString(),
                        DestinationType = row["DestinationType"].ToString(),
                        ID = row["VehicleID"].ToString(),
                        VIN = row["VIN"].ToString(),
                        Status = row["VehicleStatus"].ToString()[0],
                        Make = row["Make"].ToString(),
                        Model = row["Model"].ToString(),
                        Year = row["Year"].ToString(),
                        BayLocation = row["YardBayLocationNumber"].ToString(),
                        Weight = row["Weight"].ToString(),
                        Origin = row["Origin"].ToString(),
                        OriginId = row["OriginCode"].ToString(),
                        Destination = row["Destination"].ToString(),
                        DestinationId = row["DestinationCode"].ToString(),
                        DriverCanceledStatus = DBNull.Value.Equals(row["DriverCanceledStatus"]) ? ' ' : row["DriverCanceledStatus"].ToString()[0],
                        HasPickupSignature = Boolean.Parse(row["HasPickupSignature"].ToString()),
                        HasPickupDamageSignature = Boolean.Parse(row["HasDamagePickupSignature"].ToString()),
                        HasDropoffSignature = Boolean.Parse(row["HasDropoffSignature"].ToString()),
                        HasDropOffDamageSignature = Boolean.Parse(row["HasDamageDropoffSignature"].ToString()),
                        RequiresPickUpSignature = Boolean.Parse(row["RequiresPickUpSignature"].ToString()),
                        RequiresDropOffSignature = Boolean.Parse(row["RequiresDropOffSignature"].ToString()),
                        HasClaim = Boolean.Parse(row["HasClaim"].ToString()),
                        ClaimStatus = DBNull.Value.Equals(row["ClaimStatus"]) ? " " : row["ClaimStatus"].ToString(),
                        RemovalFlag = Convert.ToInt32(row["MobileRemovalFlag"]),
                        STIEligible = Convert.ToBoolean(row["STIEligible"])
                    });

                    // The first row always starts a load because loadID begins as an empty string.
                    if (row["LoadID"].ToString() != loadID)
                    {
                        // The load-level columns are taken from the first row of each group. The
                        // same columns on later rows of that load are ignored.
                        loads.Add(new Load
                        {
                            TruckID = int.Parse(row["TruckID"].ToString()),
                            isManifestSigned = Boolean.Parse(row["ManifestSigned"].ToString()),
                            requiresManifestSignature = Boolean.Parse(row["RequiresESignature"].ToString()),
                            LoadID = row["LoadID"].ToString(),
                            LoadNumber = row["LoadNumber"].ToString(),
                            Status = row["LoadStatus"].ToString()[0],
                            DriverID = int.Parse(row["DriverID"].ToString()),
                            MobileID = int.Parse(row["MobileID"].ToString()),
                            DestinationEmail = row["DestinationEmail"].ToString(),
                            OriginEmail = row["OriginEmail"].ToString()
                        });

                            // Updated only when a new load starts. A later row with the same id
                            // leaves it unchanged.
                            loadID = row["LoadID"].ToString();
                    }

                        // This rebuild runs after every row, not once at the end. Each pass gives
                        // every load a new VehiclesOnLoad list, so only the pass after the last
                        // row decides the final contents. The work grows with loads times vehicles
                        // for every row read.
                        foreach (Load L in loads)
                        {
                            L.VehiclesOnLoad = new List<Vehicle>();//creates VehicleOnLoad list

                            foreach (Vehicle v in vehicles)
                            {

                                // A VIN with a '?' anywhere is replaced by seventeen '?'
                                // characters, whatever its length.
                                if (v.VIN.Contains("?"))
                                {
                                    v.VIN = new string('?', 17);
                                }


                                // Short VINs are left-padded with '*' to seventeen characters. For
                                // example, "ABC123" (6 characters) gets 11 asterisks in front.
                                // Once a VIN reaches 17 characters, later passes leave it alone,
                                // so repeated passes never add more asterisks. Longer VINs are not
                                // cut.
                                if (v.VIN.Length < 17) {
                                    v.VIN = string.Format("{0}{1}", new string('*', 17 - v.VIN.Length), v.VIN);
                                }

                                // Vehicles are matched to loads by their string LoadID taken from
                                // the same column, so every vehicle falls under the load created
                                // from its group.
                                if (L.LoadID == v.LoadID) {
                                    L.VehiclesOnLoad.Add(v);
                                }
                            }
                            // Set after each pass, so its final value equals the count from the
                            // pass after the last row.
                            L.VINCount = L.VehiclesOnLoad.Count;
                        }

                            
                }
                });

                // Every driver row writes to the same TMSConnector.CurrentDriver, so with several
                // rows the last one wins. With no rows the current driver is left as it was.
                await Task.Run(() => {

                    foreach (DataRow row in results.Tables[1].Rows)
                {
                    if (TMSConnector.CurrentDriver == null)
                    {
                        // A driver created here gets the local Id 1, with the server's DriverID
                        // stored as BaseId.
                        TMSConnector.CurrentDriver = new Driver
                        {
                            Id = 1,
                            BaseId = int.Parse(row["DriverID"].ToString()),
                            FirstName = row["FirstName"].ToString(),
                            LastName = row["LastName"].ToString(),
                            FullName = row["FullName"].ToString(),
                            Email = row["Email"].ToString()
                        };
                    }
                    else
                    {
                        // An existing driver keeps its Id, token and credentials. Only the profile
                        // fields from the server are overwritten.
                        TMSConnector.CurrentDriver.BaseId = int.Parse(row["DriverID"].ToString());
                        TMSConnector.CurrentDriver.FirstName = row["FirstName"].ToString();
                        TMSConnector.CurrentDriver.LastName = row["LastName"].ToString();
                        TMSConnector.CurrentDriver.FullName = row["FullName"].ToString();
                        TMSConnector.CurrentDriver.Email = row["Email"].ToString();
                    }
                }
                });

                await Task.Run(() => {

                    // A new dictionary replaces the old one, so emails from an earlier fetch are
                    // dropped. Add throws ArgumentException on a repeated Name. That exception
                    // surfaces at the await and leaves this method.
                    TMSConnector.OtherEmails = new Dictionary<string, string>();

                foreach (DataRow row in results.Tables[2].Rows)
                {
                    TMSConnector.OtherEmails.Add(row["Name"].ToString(), row["Address"].ToString());
                }
                });

                await Task.Run(() => {

                try
                {
                    // Table 3 is optional. With three tables the instruction stage does nothing
                    // and the loads keep whatever Instructions they start with.
                    if (results.Tables.Count >= 4)
                    {

                        foreach (DataRow row in results.Tables[3].Rows)
                        {
                            BOLInstuction instruction = new BOLInstuction();
                            instruction.ShippingInstruction = row["ShippingInstruction"].ToString();
                            instruction.DeliveryInstruction = row["DeliveryInstruction"].ToString();
                            instruction.OriginId = row["OriginCode"].ToString();
                            instruction.DestinationId = row["DestinationCode"].ToString();
                            // The server LoadID is converted to an int and back to a decimal
                            // string to match Load.LoadID. Instructions is added to directly, so
                            // each Load must already carry a list.
                            int loadid = Convert.ToInt32(row["LoadID"]);
                            var load = loads.Where(l => l.LoadID == loadid.ToString()).FirstOrDefault();
                            // An instruction whose load is not in the list is dropped. Any
                            // exception in this stage is caught and ignored, so instructions added
                            // before the failure remain and the rest are skipped.
                            if (load != null)
                                load.Instructions.Add(instruction);
                        }
                    }
                    
                }
                catch (System.Exception)
                {
                }
                });

            }
            ;
            // Exceptions from GetLoads and from tables 0 to 2 reach the caller through the awaited
            // task. Only the instruction stage swallows its own errors.
            return loads;
        }

        /// <summary>
        /// Fetches the bill of lading on a background task and returns it as Base64 text. int.Parse
        /// throws FormatException before any request when loadId is not a whole number.
        /// </summary>
        public async Task<string> GetBOLReportAsync(string loadId)
        {
            List<byte> BOLDocument = new List<byte>();
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;
                // The bytes are copied into a list, so the length check below works on a fresh
                // collection.
                await Task.Run(() => BOLDocument.AddRange(serviceConnection.GetBillOfLading(new AuthorizeRequest { token = loginToken }, int.Parse(loadId))));
                // An empty reply becomes string.Empty instead of an empty Base64 string, giving
                // callers one value to test for "no document".
                return (BOLDocument.Count > 0) ? Convert.ToBase64String(BOLDocument.ToArray()) : string.Empty;
            }
        }

        /// <summary>
        /// Unlike GetBOLReportAsync, this method blocks the caller and returns whatever link string
        /// the server sends. Parse and service errors are not caught.
        /// </summary>
        public string GetBOLReportURL(string loadId)
        {
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;

                return serviceConnection.GetBillOfLadingURL(new AuthorizeRequest { token = loginToken }, int.Parse(loadId));
            }
        }

        /// <summary>
        /// Fetch first, then refresh. The refresh runs only after the awaited fetch completes, so
        /// it sees the new data.
        /// </summary>
        public async Task getAndRefreshLoads()
        {
            await TMSConnector.getLoads(context);
            TMSConnector.refreshLoads();
        }

        /// <summary>
        /// Blocking twin of getAndRefreshLoads, used by the synchronous status and signature
        /// methods below.
        /// </summary>
        public void GetAndRefreshLoads()
        {
            TMSConnector.getLoadsSync(context);
            TMSConnector.refreshLoads();
        }

        /// <summary>
        /// The same as getLoadsFromServer() except that it runs synchronously.
        /// </summary>
        /// <returns>A list of loads from the server.</returns>
        public List<Load> getLoadsFromServerSync()
        {
            // Parses the same tables by the same rules as getLoadsFromServer, but everything runs
            // on the caller's thread. Changes to one parser need the same change in the other.
            var loads = new List<Load>();
            var vehicles = new List<Vehicle>();

            try
            {
                using (var serviceConnection = new DriverPortal())
                {

                    serviceConnection.EPODHeaderValue = header;

                    // Blocks until the server replies, so this method should not run where the
                    // thread must stay responsive.
                    var results = serviceConnection.GetLoads(new AuthorizeRequest { token = loginToken });

                    // The same adjacency rule applies: rows of one load must be consecutive or the
                    // load is created more than once.
                    string loadID = "";
                    foreach (DataRow row in results.Tables[0].Rows)
                    {

                        vehicles.Add(new Vehicle
                        {
                            LoadID = row["LoadID"].ToString(),
                            OriginType = row["OriginType"].ToString(),
                            DestinationType = row["DestinationType"].ToString(),
                            ID = row["VehicleID"].ToString(),
                            VIN = row["VIN"].ToString(),
                            Status = row["VehicleStatus"].ToString()[0],
                            Make = row["Make"].ToString(),
                            Model = row["Model"].ToString(),
                            Year = row["Year"].ToString(),
                            BayLocation = row["YardBayLocationNumber"].ToString(),
                            Weight = row["Weight"].ToString(),
                            Origin = row["Origin"].ToString(),
                            OriginId = row["OriginCode"].ToString(),
                            Destination = row["Destination"].ToString(),
                            DestinationId = row["DestinationCode"].ToString(),
                            DriverCanceledStatus = DBNull.Value.Equals(row["DriverCanceledStatus"]) ? ' ' : row["DriverCanceledStatus"].ToString()[0],
                            HasPickupSignature = Boolean.Parse(row["HasPickupSignature"].ToString()),
                            HasPickupDamageSignature = Boolean.Parse(row["HasDamagePickupSignature"].ToString()),
                            HasDropoffSignature = Boolean.Parse(row["HasDropoffSignature"].ToString()),
                            HasDropOffDamageSignature = Boolean.Parse(row["HasDamageDropoffSignature"].ToString()),
                            RequiresPickUpSignature = Boolean.Parse(row["RequiresPickUpSignature"].ToString()),
                            RequiresDropOffSignature = Boolean.Parse(row["RequiresDropOffSignature"].ToString()),
                            HasClaim = Boolean.Parse(row["HasClaim"].ToString()),
                            ClaimStatus = DBNull.Value.Equals(row["ClaimStatus"]) ? " " : row["ClaimStatus"].ToString(),
                            RemovalFlag = Convert.ToInt32(row["MobileRemovalFlag"]),
                            STIEligible = Convert.ToBoolean(row["STIEligible"])
                        });

                        if (row["LoadID"].ToString() != loadID)
                        {
                            loads.Add(new Load
                            {
                                TruckID = int.Parse(row["TruckID"].ToString()),
                                isManifestSigned = Boolean.Parse(row["ManifestSigned"].ToString()),
                                requiresManifestSignature = Boolean.Parse(row["RequiresESignature"].ToString()),
                                LoadID = row["LoadID"].ToString(),
                                LoadNumber = row["LoadNumber"].ToString(),
                                Status = row["LoadStatus"].ToString()[0],
                                DriverID = int.Parse(row["DriverID"].ToString()),
                                MobileID = int.Parse(row["MobileID"].ToString()),
                                DestinationEmail = row["DestinationEmail"].ToString(),
                                OriginEmail = row["OriginEmail"].ToString()
                            });

                            loadID = row["LoadID"].ToString();
                        }

                        // As in the async version, every load's vehicle list is rebuilt after each
                        // row, and VINs are padded or masked to seventeen characters.
                        foreach (Load L in loads)
                        {
                            L.VehiclesOnLoad = new List<Vehicle>();//creates VehicleOnLoad list

                            foreach (Vehicle v in vehicles)
                            {

                                if (v.VIN.Contains("?"))
                                {
                                    v.VIN = new string('?', 17);
                                }


                                if (v.VIN.Length < 17)
                                {
                                    v.VIN = string.Format("{0}{1}", new string('*', 17 - v.VIN.Length), v.VIN);
                                }

                                if (L.LoadID == v.LoadID)
                                {
                                    L.VehiclesOnLoad.Add(v);
                                }
                            }
                            L.VINCount = L.VehiclesOnLoad.Count;
                        }
                    }



                    // The last driver row wins. A new driver gets Id 1.
                    foreach (DataRow row in results.Tables[1].Rows)
                    {
                        if (TMSConnector.CurrentDriver == null)
                        {
                            TMSConnector.CurrentDriver = new Driver
                            {
                                Id = 1,
                                BaseId = int.Parse(row["DriverID"].ToString()),
                                FirstName = row["FirstName"].ToString(),
                                LastName = row["LastName"].ToString(),
                                FullName = row["FullName"].ToString(),
                                Email = row["Email"].ToString()
                            };
                        }
                        else
                        {
                            TMSConnector.CurrentDriver.BaseId = int.Parse(row["DriverID"].ToString());
                            TMSConnector.CurrentDriver.FirstName = row["FirstName"].ToString();
                            TMSConnector.CurrentDriver.LastName = row["LastName"].ToString();
                            TMSConnector.CurrentDriver.FullName = row["FullName"].ToString();
                            TMSConnector.CurrentDriver.Email = row["Email"].ToString();
                        }
                    }

                    // The previous dictionary is replaced. A repeated Name throws out of the
                    // method through the rethrow below.
                    TMSConnector.OtherEmails = new Dictionary<string, string>();

                    foreach (DataRow row in results.Tables[2].Rows)
                    {
                        TMSConnector.OtherEmails.Add(row["Name"].ToString(), row["Address"].ToString());
                    }

                    try
                    {
                        // Only this optional stage swallows errors. A failure here keeps the loads
                        // and drops the remaining instructions.
                        if (results.Tables.Count >= 4)
                        {

                            foreach (DataRow row in results.Tables[3].Rows)
                            {
                                BOLInstuction instruction = new BOLInstuction();
                                instruction.ShippingInstruction = row["ShippingInstruction"].ToString();
                                instruction.DeliveryInstruction = row["DeliveryInstruction"].ToString();
                                instruction.OriginId = row["OriginCode"].ToString();
                                instruction.DestinationId = row["DestinationCode"].ToString();
                                int loadid = Convert.ToInt32(row["LoadID"]);
                                var load = loads.Where(l => l.LoadID == loadid.ToString()).FirstOrDefault();
                                if (load != null)
                                    load.Instructions.Add(instruction);
                            }
                        }

                    }
                    catch (System.Exception)
                    {
                    }
                }

            }
            catch (System.Exception)
            {
                // As getLoadsFromServer does, a failed fetch reaches the caller rather than
                // passing for an empty or partial list.
                throw;
            }
            // Reached only when every stage except the instruction table completed without
            // throwing.
            return loads;
        }

        /// <summary>
        /// Sends the driver location to server.
        /// </summary>
        /// <param name="info">Information.</param>
        public bool SendDriverLocation(LocationInformation info)
        {
            // Nothing is sent while there are no loads, and the method returns false without
            // touching the timestamp.
            if (TMSConnector.DriverLoads != null && TMSConnector.DriverLoads.Count>0) {
                // The timestamp is set before the request, so it moves forward even when the send
                // later throws or returns false.
                TMSConnector.LastLocationTimeStamp = DateTime.Now;
                // Reports loads that are signed or need no signature, excluding status 'D'. For
                // example, signed load A with status 'P', unsigned load B that requires a
                // signature and signed load C with status 'D' give only A's id. Each LoadID must
                // parse as an int. The info object passed in is changed in place.
                info.loadIDs = TMSConnector.DriverLoads.Where(L => (L.isManifestSigned || !L.requiresManifestSignature) && L.Status != 'D').Select(L => int.Parse(L.LoadID)).ToArray();

                using (var svc = new DriverPortal()) {
                    svc.EPODHeaderValue = header;
                    bool result = false;

                    // The truck is taken from the first load in DriverLoads, whether or not that
                    // load made it into loadIDs.
                    info.TruckId = TMSConnector.DriverLoads[0].TruckID;
                    // The current location type travels with the position, which lets the status
                    // methods below mark one report as a pickup or dropoff.
                    result = svc.SaveDriverLocation(new AuthorizeRequest { token = loginToken }, info, SystemLocationManager.LocationType);

                    // After one send, the type returns to "DRIVING", so a pickup or dropoff type
                    // set elsewhere is reported only once.
                    if (SystemLocationManager.LocationType != "DRIVING")
                    {
                        SystemLocationManager.LocationType = "DRIVING";
                    }

                    // This reads SystemLocationManager.lastLocation, not the info argument. If
                    // lastLocation is null this line throws after the send has already happened.
                    Console.WriteLine(String.Format("Latitude => {0} Location => {1}", SystemLocationManager.lastLocation.Latitude, SystemLocationManager.lastLocation.Longitude));
                    return result;
                }
            }
            // A false here means nothing was sent. Only the branch above reports the server's own
            // result.
            return false;
        }

        /// <summary>
        /// Changes the vehicle status to U for the selected load.
        /// </summary>
        /// <returns><c>true</c>, if vin status to U was updated, <c>false</c> otherwise.</returns>
        public async Task<bool> UpdateVinStatusToU()
        {
            // Sends the ready vehicles of the selected load for status U. On success it sets the
            // location type, stores a signature count on the pickup subload, reports the position
            // and waits for a full reload.
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;
                var vehicleInfo = new List<VINStatusInfo>();

                // Only vehicles flagged IsReadyForStatusChange are sent. If none are flagged, an
                // empty array is still posted.
                foreach (Vehicle vehicle in TMSConnector.SelectedLoad.VehiclesOnLoad)
                {
                    if (vehicle.IsReadyForStatusChange)
                    {
                        // Mobile and driver ids come from the selected load, and vehicle and load
                        // ids from each vehicle. All are sent as strings.
                        vehicleInfo.Add(new VINStatusInfo
                        {
                            mobileId = TMSConnector.SelectedLoad.MobileID.ToString(),
                            driverId = TMSConnector.SelectedLoad.DriverID.ToString(),
                            vehicleId = vehicle.ID,
                            loadId = vehicle.LoadID
                        });
                    }
                }


                // Runs on the caller's thread even though the method is async. Only the reload
                // below is awaited.
                bool isSuccess = serviceConnection.UpdateVINStatusToU(new AuthorizeRequest { token = loginToken }, vehicleInfo.ToArray());
                if (isSuccess)
                {
                    // Set before the location send so that the report right after is sent as
                    // "PICKUP". SendDriverLocation then resets it to "DRIVING".
                    SystemLocationManager.LocationType = "PICKUP";
                    if (TMSConnector.SelectedSubloadPickup != null)
                    {
                        // The value 2 is written as it stands to the pickup subload's cache. A
                        // null pickup subload skips this step.
                        TMSConnector.SelectedSubloadPickup.LoadCache.PickUpSignatures = 2;
                    }
                    // With no known position no report is sent, and the reload still runs.
                    if (SystemLocationManager.lastLocation != null)
                    {
                        SendDriverLocation(SystemLocationManager.lastLocation);
                    }

                    // The loads are fetched again before returning. A failure there throws out of
                    // the method even though the status change already succeeded.
                    await getAndRefreshLoads();

                    return isSuccess;
                }
                else
                {
                    return isSuccess;
                }
            }
        }
        /// <summary>
        /// Updates the vin of a vehicle on the server.
        /// </summary>
        /// <returns><c>true</c>, if VIN was updated, <c>false</c> otherwise.</returns>
        /// <param name="vehicleID">Vehicle id.</param>
        /// <param name="VIN">Vin.</param>
        public bool updateVIN(string vehicleID, string VIN)
        {
            // Returns the server's bool as it is. Exceptions from the call are not caught.
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                return serviceConnection.UpdateVIN(new AuthorizeRequest { token = loginToken }, vehicleID, VIN);
            }
        }


        /// <summary>
        /// Returns true once the call finishes without throwing. The service call's own result, if
        /// any, is not read, so true does not confirm the server accepted the number.
        /// </summary>
        public async Task<bool> updateVehicleUnitNumber(int vehicleID, string unitNumber)
        {
            try
            {
                using (var serviceConnection = new DriverPortal())
                {
                    await Task.Run(() =>
                    {
                        // The header is set inside the background task, before the request on that
                        // same connection.
                        serviceConnection.EPODHeaderValue = header;
                        serviceConnection.SaveVehicleUnitNumber(new AuthorizeRequest { token = loginToken }, vehicleID, unitNumber);
                    });
                }
            }
            catch (Exception ex)
            {
                // Every exception, including a network failure, becomes false with nothing logged.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Changes the vehicle status to D for the selected subload.
        /// </summary>
        /// <returns><c>true</c>, if vin status to D was updated, <c>false</c> otherwise.</returns>
        public bool UpdateVinStatusToD()
        {
            // Blocking twin of UpdateVinStatusToU for status D. It uses the dropoff subload, the
            // "DROPOFF" location type, the value 4 and a blocking reload.
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                var vehicleInfo = new List<VINStatusInfo>();

                foreach (Vehicle vehicle in TMSConnector.SelectedLoad.VehiclesOnLoad)
                {
                    if (vehicle.IsReadyForStatusChange)
                    {
                        vehicleInfo.Add(new VINStatusInfo
                        {
                            mobileId = TMSConnector.SelectedLoad.MobileID.ToString(),
                            driverId = TMSConnector.SelectedLoad.DriverID.ToString(),
                            vehicleId = vehicle.ID,
                            loadId = vehicle.LoadID
                        });
                    }
                }
                // An empty array is posted when no vehicle is flagged ready.
                bool isSuccess = serviceConnection.UpdateVINStatusToD(new AuthorizeRequest { token = loginToken }, vehicleInfo.ToArray());
                if (isSuccess)
                {
                    // Makes the location report right after this one carry "DROPOFF" before
                    // SendDriverLocation switches back to "DRIVING".
                    SystemLocationManager.LocationType = "DROPOFF";
                    if (TMSConnector.SelectedSubloadDropoff != null)
                    {
                        // Writes 4 as it stands to the dropoff subload's cache, skipped when no
                        // dropoff subload is selected.
                        TMSConnector.SelectedSubloadDropoff.LoadCache.DropOffSignatures = 4;
                    }
                    if (SystemLocationManager.lastLocation != null)
                    {
                        SendDriverLocation(SystemLocationManager.lastLocation);
                    }

                    // Blocks until the loads are fetched and refreshed. Its exceptions leave the
                    // method after the server has already changed the status.
                    GetAndRefreshLoads();
                    return isSuccess;
                }
                else
                {
                    return isSuccess;
                }
            }
        }

        /// <summary>
        /// Gets the agreement of a specific type from the server.
        /// </summary>
        /// <returns>The agreement.</returns>
        /// <param name="type">Type.</param>
        public string GetAgreement(AgreementType type)
        {
            // The shared dictionary is replaced before the request, so if the call fails
            // TMSConnector.Agreements stays empty instead of keeping older text.
            TMSConnector.Agreements = new Dictionary<AgreementType, string>();
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                // Every call fetches all agreements and fills the dictionary by array position.
                // The reply needs at least nine entries, or the indexing below throws
                // IndexOutOfRangeException partway through.
                string[] tempAgreements = serviceConnection.GetAgreements(new AuthorizeRequest { token = loginToken });
                TMSConnector.Agreements[AgreementType.CustomerPickup] = tempAgreements[0];
                TMSConnector.Agreements[AgreementType.CustomerPickupDamage] = tempAgreements[1];
                TMSConnector.Agreements[AgreementType.DriverPickup] = tempAgreements[2];
                TMSConnector.Agreements[AgreementType.DriverPickupDamage] = tempAgreements[3];
                TMSConnector.Agreements[AgreementType.CustomerDropOff] = tempAgreements[4];
                TMSConnector.Agreements[AgreementType.CustomerDropOffDamage] = tempAgreements[5];
                TMSConnector.Agreements[AgreementType.DriverDropOff] = tempAgreements[6];
                TMSConnector.Agreements[AgreementType.DriverDropOffDamage] = tempAgreements[7];
                TMSConnector.Agreements[AgreementType.Manifest] = tempAgreements[8];
            }
            // Only the nine types mapped above are stored. Asking for any other AgreementType
            // throws KeyNotFoundException.
            return TMSConnector.Agreements[type];
        }

        /// <summary>
        /// Gets a dcit of specific claim codes for a claim code type.
        /// </summary>
        /// <returns>The claim codes dictionary.</returns>
        /// <param name="type">Claim code type.</param>
        public Dictionary<int, System.Tuple<string, string>> GetClaimCodes(ClaimCodeType type)
        {
            // The results list is filled by one of four service calls chosen by type. The
            // dictionary built from it is keyed by position.
            var results = new List<ClaimSelections>();
            var entryDictionary = new Dictionary<int, System.Tuple<string, string>>();
            var request = new AuthorizeRequest { token = loginToken };

            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                switch (type)
                {
                    case ClaimCodeType.DamageArea:
                        results.AddRange(serviceConnection.GetDamageAreaCodes(request));
                        break;
                    case ClaimCodeType.DamageType:
                        results.AddRange(serviceConnection.GetDamageTypeCodes(request));
                        break;
                    case ClaimCodeType.DamageSeverity:
                        results.AddRange(serviceConnection.GetDamageSeverityCodes(request));
                        break;
                    case ClaimCodeType.InspectionLocationType:
                        results.AddRange(serviceConnection.GetInspectionLocationTypeCodes(request));
                        break;
                    default:
                        // A type outside the four cases leaves results null, so the foreach below
                        // throws NullReferenceException.
                        results = null;
                        break;

                }

                // Keys are 0, 1, 2 and so on, in server order. For example, three codes come back
                // as keys 0, 1 and 2, each holding a (code, definition) pair.
                int index = 0;
                foreach (ClaimSelections e in results)
                {
                    entryDictionary[index++] = new Tuple<string, string>(e.code, e.definition);
                }
                return entryDictionary;
            }
        }

        /// <summary>
        /// Gets all of the claims for a selected vehicle.
        /// </summary>
        /// <returns>A list of the claims by the vehicle.</returns>
        public List<ClaimInfo> GetClaimForVehicle()
        {
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                // Needs TMSConnector.SelectedVehicle to be set. Its ID is sent as the server's
                // vehicle key.
                return serviceConnection.GetClaimsForVehicle(new AuthorizeRequest { token = loginToken }, TMSConnector.SelectedVehicle.ID).ToList();
            }

        }

        /// <summary>
        /// Sends the claim to server.
        /// </summary>
        /// <returns>true if the claim is successfully filed.</returns>
        public async Task<bool> SendClaim()
        {
            // The connection is closed before the reload, so the claim result is already known
            // when the loads are fetched again.
            bool claimSent;
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;

                // The claim is built from the damage area, severity, type and inspection location
                // selected in TMSConnector. The final argument is passed as true.
                claimSent = serviceConnection.AddClaimToVehicle(new AuthorizeRequest { token = loginToken }, new ClaimInfo
                {
                    VehicleId = TMSConnector.SelectedVehicle.ID,
                    DamageArea = TMSConnector.SelectedDamageArea,
                    DamageSeverity = TMSConnector.SelectedDamageSeverity,
                    DamageType = TMSConnector.SelectedDamageType,
                    InspectionLocation = TMSConnector.SelectedInspectionLocation,

                }, true);
            }
            // The loads are reloaded whether or not the claim was accepted, so a false result
            // still costs a full fetch.
            await getAndRefreshLoads();
            return claimSent;
        }

        /// <summary>
        /// Gets the manifest for the selected load and converts it to a base64 string.
        /// </summary>
        /// <returns>a base64 string representation of the load manifest.</returns>
        public string GetManifest()
        {
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;
                var authorizeRequest = new AuthorizeRequest { token = loginToken };
                // LoadID is stored as a string and must parse as an int, or FormatException is
                // thrown before any request.
                int loadId = int.Parse(TMSConnector.SelectedLoad.LoadID);
                // The raw manifest bytes are Base64-encoded for the caller. No empty check is made
                // here, unlike the bill of lading call.
                var manifestDocument = Convert.ToBase64String(serviceConnection.GetDriverManifest(authorizeRequest, loadId));

                // The total is fetched only while the manifest is unsigned. Once it is signed,
                // CurrentManifestTotal keeps whatever value it had before.
                if (!TMSConnector.SelectedLoad.isManifestSigned)
                {
                    // The "C" format uses the current culture's currency symbol and decimal rules,
                    // so the same total can read differently on devices set to different regions.
                    TMSConnector.CurrentManifestTotal = serviceConnection.GetManifestTotal(authorizeRequest, loadId).ToString("C");
                }

                return manifestDocument;
            }
        }

        /// <summary>
        /// Same flow as GetManifest, but the server returns a link instead of document bytes. The
        /// total is still fetched only for unsigned manifests.
        /// </summary>
        public string GetManifestURL()
        {
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;

                var authorizeRequest = new AuthorizeRequest { token = loginToken };
                int loadId = int.Parse(TMSConnector.SelectedLoad.LoadID);
                string manifestUrl = serviceConnection.GetDriverManifestURL(authorizeRequest, loadId);

                if (!TMSConnector.SelectedLoad.isManifestSigned)
                {
                    TMSConnector.CurrentManifestTotal = serviceConnection.GetManifestTotal(authorizeRequest, loadId).ToString("C");
                }
                return manifestUrl;
            }
        }

        /// <summary>
        /// Sends the manifest signature to the server.
        /// </summary>
        /// <returns><c>true</c>, if the manifest is successfully signed <c>false</c> otherwise.</returns>
        public bool SendManifestSignature()
        {
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;

                // The save result is not read. The method's outcome depends only on whether this
                // call throws.
                serviceConnection.SaveManifestSignature(new AuthorizeRequest { token = loginToken }, new ManifestSignatureInformation
                {
                    DriverID = TMSConnector.CurrentDriver.BaseId,
                    LoadID = int.Parse(TMSConnector.SelectedLoad.LoadID),
                    Signature = TMSConnector.SelectedLoad.LoadCache.DriverSignature,
                    SignatureDate = DateTime.Now.Date
                });

                // The cached signature is cleared only after the save returns, so a thrown save
                // leaves it in place for another try.
                TMSConnector.SelectedLoad.LoadCache.DriverSignature = null;

                // True whenever the save returned without throwing. Exceptions reach the caller.
                return true;
                
            }
        }

        /// <summary>
        /// Gets the manifest for the selected load in a byte array.
        /// </summary>
        /// <returns>a byte array of the manifest.</returns>
        public byte[] GetManifestInByteArray()
        {
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;
                var authorizeRequest = new AuthorizeRequest { token = loginToken };
                int loadId = int.Parse(TMSConnector.SelectedLoad.LoadID);

                // Returns the raw bytes as the server sends them, with no encoding. This is the
                // byte form of GetManifest.
                var manifestDocument = serviceConnection.GetDriverManifest(authorizeRequest, loadId);

                // As in the other manifest methods, the total is refreshed only while the selected
                // load is unsigned.
                if (!TMSConnector.SelectedLoad.isManifestSigned)
                {
                    TMSConnector.CurrentManifestTotal = serviceConnection.GetManifestTotal(authorizeRequest, loadId).ToString("C");
                }

                return manifestDocument;
            }
        }

        /// <summary>
        /// Builds or rebuilds the signature PDF on the server and returns its link. Any exception,
        /// including a missing selection or an empty vehicle list, is swallowed, and string.Empty
        /// is returned.
        /// </summary>
        public string CreatePickUpPDFToURL(Workflow currentWorkFlow, bool STI = false)
        {
            var result = string.Empty;
            try
            {
                // Pickup reads the pickup subload, and every other workflow reads the dropoff
                // subload. Every location field below comes from that subload's first vehicle.
                Subload subload = currentWorkFlow == Workflow.Pickup ? TMSConnector.SelectedSubloadPickup : TMSConnector.SelectedSubloadDropoff;
                using (var serviceConnection = new DriverPortal())
                {
                    serviceConnection.EPODHeaderValue = header;

                    // With STI set, a fixed string is sent in place of the other signee. The
                    // signature fields use ?. but OtherSignee does not, so a null LoadCache throws
                    // and ends in the catch. The current PDF id is sent, and a pickup sends "0" as
                    // its destination id.
                    var results = serviceConnection.GetPickUpPDFInURL(
                    new AuthorizeRequest { token = loginToken },
                    TMSConnector.SelectedLoad.LoadCache?.OtherSignature,
                    STI ? "STIB8E8STI" : TMSConnector.SelectedLoad.LoadCache.OtherSignee,
                    TMSConnector.SelectedLoad.LoadCache?.DriverSignature,
                    TMSConnector.SelectedLoad.LoadCache?.DriverSignee,
                    int.Parse(TMSConnector.SelectedLoad?.LoadID),
                    subload.VehiclesOnSubload[0].DestinationType,
                    currentWorkFlow == Workflow.Pickup ? "0" : subload.VehiclesOnSubload[0].DestinationId,
                    subload.VehiclesOnSubload[0]?.OriginType,
                    subload.VehiclesOnSubload[0]?.OriginId,
                    TMSConnector.SelectedLoad.LoadCache.PickUpPDFID);
                    // The returned id is stored so the next call passes it back. The signature
                    // methods reset it to 0 after submitting.
                    TMSConnector.SelectedLoad.LoadCache.PickUpPDFID = results.PDFID;

                    result = results.URL;
                }

            }
            catch (Exception ex)
            { }
            // string.Empty means the server call or the setup before it failed. No detail is
            // logged.
            return result;
        }

        /// <summary>
        /// Same flow as CreatePickUpPDFToURL, with the driver's and other party's remarks added to
        /// the request and some debug logging first.
        /// </summary>
        public string CreatePickUpPDFToURLWithRemark(Workflow currentWorkFlow, bool STI = false)
        {
            var result = string.Empty;
            try
            {
                Subload subload = currentWorkFlow == Workflow.Pickup ? TMSConnector.SelectedSubloadPickup : TMSConnector.SelectedSubloadDropoff;
                // These log lines already index the first vehicle and read LoadCache. A missing
                // selection therefore fails here, inside the try, before any request.
                Log.Debug("TMSLogger", $"In CreatePickUpPDFToURL() workflow:{Enum.GetName(typeof(Workflow), currentWorkFlow)}");
                Log.Debug("TMSLogger", $"loadID: {TMSConnector.SelectedLoad.LoadID}");
                Log.Debug("TMSLogger", $"subload: {subload.VehiclesOnSubload[0].OriginId}");
                Log.Debug("TMSLogger", $"subload: {TMSConnector.SelectedLoad.LoadCache}");

                using (var serviceConnection = new DriverPortal())
                {
                    serviceConnection.EPODHeaderValue = header;

                    // Both remarks are read through ?. and may be null. All other arguments follow
                    // the same rules as in CreatePickUpPDFToURL.
                    var results = serviceConnection.GetPickUpPDFInURLWithRemark(new AuthorizeRequest { token = loginToken },
                    TMSConnector.SelectedLoad.LoadCache?.OtherSignature,
                    STI ? "STIB8E8STI" : TMSConnector.SelectedLoad.LoadCache.OtherSignee,
                    TMSConnector.SelectedLoad.LoadCache?.DriverSignature,
                    TMSConnector.SelectedLoad.LoadCache?.DriverSignee,
                    int.Parse(TMSConnector.SelectedLoad?.LoadID),
                    subload.VehiclesOnSubload[0].DestinationType,
                    currentWorkFlow == Workflow.Pickup ? "0" : subload.VehiclesOnSubload[0].DestinationId,
                    subload.VehiclesOnSubload[0]?.OriginType,
                    subload.VehiclesOnSubload[0]?.OriginId,
                    TMSConnector.SelectedLoad.LoadCache?.DriverRemark,
                    TMSConnector.SelectedLoad.LoadCache?.OtherRemark,
                    TMSConnector.SelectedLoad.LoadCache.PickUpPDFID);
                    // The id is saved for the next regeneration, the same as in the method without
                    // remarks.
                    TMSConnector.SelectedLoad.LoadCache.PickUpPDFID = results.PDFID;

                    result = results.URL;

                }

            }
            catch (Exception ex)
            { }
            return result;
        }

        /// <summary>
        /// Generate a pick up or drop off PDF for the current load and subload sent by the server and downloads it as a byte array.
        /// </summary>
        /// <returns>byte array of the pick up or drop off pdf.</returns>
        /// <param name="currentWorkFlow">Current Work Flow of the app</param> 
        public byte[] CreatePickUpPDFInByteArray(Workflow currentWorkFlow)
        {
            // No try here, so a missing selection, an empty vehicle list or a service error throws
            // to the caller.
            Subload subload = currentWorkFlow == Workflow.Pickup ? TMSConnector.SelectedSubloadPickup : TMSConnector.SelectedSubloadDropoff;
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                // The four signature and signee arguments are null, so the PDF is requested
                // without any signature data. Pickup again sends "0" as its destination id.
                var results = serviceConnection.CreatePickUpPDF(new AuthorizeRequest { token = loginToken },
                null,
                null,
                null,
                null,
                int.Parse(TMSConnector.SelectedLoad.LoadID),
                subload.VehiclesOnSubload[0].DestinationType,
                currentWorkFlow == Workflow.Pickup ? "0" : subload.VehiclesOnSubload[0].DestinationId,
                subload.VehiclesOnSubload[0].OriginType,
                subload.VehiclesOnSubload[0].OriginId,
                TMSConnector.SelectedLoad.LoadCache.PickUpPDFID);
                // This reply carries its id in OutPutID, not PDFID, and that id is stored for the
                // next request.
                TMSConnector.SelectedLoad.LoadCache.PickUpPDFID = results.OutPutID;
                // The bytes are also kept in TMSConnector.PickUpPDF, so other code can reuse the
                // last PDF without asking again.
                TMSConnector.PickUpPDF = results.PDFBytes;
            }
            return TMSConnector.PickUpPDF;
        }

        /// <summary>
        /// Sends the signature to the server.
        /// </summary>
        /// <returns><c>true</c>, if the pickup was successfully signed, <c>false</c> otherwise.</returns>
        public bool SendPickupSignature(bool STI)
        {
            // Starts as true and is cleared by a failed per-vehicle mark, a failed save or any
            // exception.
            bool success = true;

            try
            {
                using (var serviceConnection = new DriverPortal())
                {
                    serviceConnection.EPODHeaderValue = header;

                    // Vehicles are marked one by one, and the first false stops the loop. Vehicles
                    // before it stay marked on the server, and the ones after it are not sent.
                    foreach (Vehicle v in TMSConnector.SelectedSubloadPickup.VehiclesOnSubload)
                    {
                        if (!serviceConnection.SetSignatureReceived(new AuthorizeRequest { token = loginToken }, v.ID, Workflow.Pickup))
                        {
                            success = false;
                            break;
                        }
                    }


                    // The save runs even when a vehicle mark failed above. Vehicle ids are joined
                    // with commas, for example "11", "12" and "15" become "11,12,15". Pickup
                    // passes "0" as its destination id.
                    var result = serviceConnection.SaveEPODSignatures2(new AuthorizeRequest { token = loginToken },
                    TMSConnector.SelectedLoad.LoadCache.OtherSignature,
                    STI ? "STIB8E8STI" : TMSConnector.SelectedLoad.LoadCache.OtherSignee,
                    TMSConnector.SelectedLoad.LoadCache.DriverSignature,
                    TMSConnector.SelectedLoad.LoadCache.DriverSignee,
                    int.Parse(TMSConnector.SelectedLoad.LoadID),
                    TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].DestinationType,
                    "0",
                    TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].OriginType,
                    TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].OriginId,
                    string.Join(",", TMSConnector.SelectedSubloadPickup.VehiclesOnSubload.Select(v => v.ID).ToArray()));

                    // The PDF id is reset after the save, whatever the result, so the next PDF
                    // request starts a new document.
                    TMSConnector.SelectedLoad.LoadCache.PickUpPDFID = 0;
                    // A vehicle whose signature was not marked keeps the whole signing failed.
                    success = success && result;
                }
                // Cached signatures, signees and the subload's signature state are cleared only on
                // full success. After a failure they stay for another attempt.
                if (success)
                {
                    TMSConnector.SelectedLoad.LoadCache.DriverSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.DriverSignee = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherSignee = null;
                    TMSConnector.SelectedLoad.LoadCache.DriverDamageSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherDamageSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.DriverDamageSignee = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherDamageSignee = null;
                    TMSConnector.SelectedSubloadPickup.LoadCache.PickUpSignatures = Signatures.SignaturesNone;

                    // This blocking reload is inside the try, so a reload failure turns an already
                    // saved signing into a false result.
                    GetAndRefreshLoads();
                }

            }
            catch (Exception ex)
            {
                // Any exception, from the server, a missing selection or the reload, becomes false
                // with nothing logged.
                success = false;
            }

            return success;


        }

        /// <summary>
        /// Like SendPickupSignature, but the signatures go through CreatePickUpPDFWithRemark along
        /// with both remarks. There is no try, so exceptions reach the caller.
        /// </summary>
        public bool SendPickupSignatureWithRemark(bool STI)
        {
            bool success = true;
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                // The first vehicle whose mark returns false stops the loop. Earlier vehicles stay
                // marked.
                foreach (Vehicle v in TMSConnector.SelectedSubloadPickup.VehiclesOnSubload)
                {
                    if (!serviceConnection.SetSignatureReceived(new AuthorizeRequest { token = loginToken }, v.ID, Workflow.Pickup))
                    {
                        success = false;
                        break;
                    }
                }

                // The return value is not read, so success depends only on the vehicle marks
                // above. The request runs even after a failed mark.
                serviceConnection.CreatePickUpPDFWithRemark(new AuthorizeRequest { token = loginToken },
                TMSConnector.SelectedLoad.LoadCache.OtherSignature,
                STI ? "STIB8E8STI" : TMSConnector.SelectedLoad.LoadCache.OtherSignee,
                TMSConnector.SelectedLoad.LoadCache.DriverSignature,
                TMSConnector.SelectedLoad.LoadCache.DriverSignee,
                int.Parse(TMSConnector.SelectedLoad.LoadID),
                TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].DestinationType,
                "0",
                TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].OriginType,
                TMSConnector.SelectedSubloadPickup.VehiclesOnSubload[0].OriginId,
                TMSConnector.SelectedLoad.LoadCache.DriverRemark,
                TMSConnector.SelectedLoad.LoadCache.OtherRemark,
                TMSConnector.SelectedLoad.LoadCache.PickUpPDFID);
                // Reset after the request so the next PDF request starts without an old id.
                TMSConnector.SelectedLoad.LoadCache.PickUpPDFID = 0;
            }
            // Besides the signature fields, the remarks are cleared on success, so they do not
            // carry over into the next signing.
            if (success)
            {
                TMSConnector.SelectedLoad.LoadCache.DriverSignature = null;
                TMSConnector.SelectedLoad.LoadCache.DriverSignee = null;
                TMSConnector.SelectedLoad.LoadCache.OtherSignature = null;
                TMSConnector.SelectedLoad.LoadCache.OtherSignee = null;
                TMSConnector.SelectedLoad.LoadCache.DriverDamageSignature = null;
                TMSConnector.SelectedLoad.LoadCache.OtherDamageSignature = null;
                TMSConnector.SelectedLoad.LoadCache.DriverDamageSignee = null;
                TMSConnector.SelectedLoad.LoadCache.OtherDamageSignee = null;
                TMSConnector.SelectedLoad.LoadCache.DriverRemark = null;
                TMSConnector.SelectedLoad.LoadCache.OtherRemark = null;
                TMSConnector.SelectedSubloadPickup.LoadCache.PickUpSignatures = Signatures.SignaturesNone;

                GetAndRefreshLoads();
            }

            return success;
        }

        /// <summary>
        /// The dropoff order is the reverse of the pickup one. The PDF with signatures and remarks
        /// is sent first, then each vehicle is marked for Dropoff. Exceptions are not caught.
        /// </summary>
        public bool SendDropoffSignatureWithRemark(bool STI)
        {
            bool success = true;
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;

                // The dropoff sends the first vehicle's real destination id, where pickup sends
                // "0". The return value is not read.
                serviceConnection.CreatePickUpPDFWithRemark(new AuthorizeRequest { token = loginToken },
                TMSConnector.SelectedLoad.LoadCache.OtherSignature,
                STI ? "STIB8E8STI" : TMSConnector.SelectedLoad.LoadCache.OtherSignee,
                TMSConnector.SelectedLoad.LoadCache.DriverSignature,
                TMSConnector.SelectedLoad.LoadCache.DriverSignee,
                int.Parse(TMSConnector.SelectedLoad.LoadID),
                TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].DestinationType,
                TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].DestinationId,
                TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].OriginType,
                TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].OriginId,
                TMSConnector.SelectedLoad.LoadCache.DriverRemark,
                TMSConnector.SelectedLoad.LoadCache.OtherRemark,
                TMSConnector.SelectedLoad.LoadCache.PickUpPDFID);
                TMSConnector.SelectedLoad.LoadCache.PickUpPDFID = 0;

                // The first false stops the loop and makes the method return false. The PDF
                // request above has already been made.
                foreach (Vehicle v in TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload)
                {
                    if (!serviceConnection.SetSignatureReceived(new AuthorizeRequest { token = loginToken }, v.ID, Workflow.Dropoff))
                    {
                        success = false;
                        break;
                    }
                }
            }
            if (success)
            {
                TMSConnector.SelectedLoad.LoadCache.DriverSignature = null;
                TMSConnector.SelectedLoad.LoadCache.DriverSignee = null;
                TMSConnector.SelectedLoad.LoadCache.OtherSignature = null;
                TMSConnector.SelectedLoad.LoadCache.OtherSignee = null;
                TMSConnector.SelectedLoad.LoadCache.DriverDamageSignature = null;
                TMSConnector.SelectedLoad.LoadCache.OtherDamageSignature = null;
                TMSConnector.SelectedLoad.LoadCache.DriverDamageSignee = null;
                TMSConnector.SelectedLoad.LoadCache.OtherDamageSignee = null;
                TMSConnector.SelectedLoad.LoadCache.DriverRemark = null;
                TMSConnector.SelectedLoad.LoadCache.OtherRemark = null;
                TMSConnector.SelectedSubloadDropoff.LoadCache.DropOffSignatures = Signatures.SignaturesNone;

                GetAndRefreshLoads();
            }

            return success;
        }

        /// <summary>
        /// Saves the dropoff signatures first, then marks each vehicle for Dropoff. Both steps must
        /// succeed before the cache is cleared and the loads are reloaded. Any exception gives
        /// false.
        /// </summary>
        public bool SendDropoffSignature(bool STI)
        {
            bool success = true;
            try
            {
                using (var serviceConnection = new DriverPortal())
                {
                    serviceConnection.EPODHeaderValue = header;

                    // Dropoff passes the first vehicle's real destination id. Vehicle ids are
                    // joined with commas, as in the pickup save.
                    var result = serviceConnection.SaveEPODSignatures2(new AuthorizeRequest { token = loginToken },
                    TMSConnector.SelectedLoad.LoadCache.OtherSignature,
                    STI ? "STIB8E8STI" : TMSConnector.SelectedLoad.LoadCache.OtherSignee,
                    TMSConnector.SelectedLoad.LoadCache.DriverSignature,
                    TMSConnector.SelectedLoad.LoadCache.DriverSignee,
                    int.Parse(TMSConnector.SelectedLoad.LoadID),
                    TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].DestinationType,
                    TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].DestinationId,
                    TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].OriginType,
                    TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload[0].OriginId,
                    string.Join(",", TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload.Select(v => v.ID).ToArray()));

                    TMSConnector.SelectedLoad.LoadCache.PickUpPDFID = 0;
                    // The save result becomes the starting value. Vehicles are still marked below
                    // when the save returned false.
                    success = result;

                    // A failed mark overrides a successful save, and the first false stops the
                    // remaining marks.
                    foreach (Vehicle v in TMSConnector.SelectedSubloadDropoff.VehiclesOnSubload)
                    {
                        if (!serviceConnection.SetSignatureReceived(new AuthorizeRequest { token = loginToken }, v.ID, Workflow.Dropoff))
                        {
                            success = false;
                            break;
                        }
                    }
                }
                if (success)
                {
                    TMSConnector.SelectedLoad.LoadCache.DriverSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.DriverSignee = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherSignee = null;
                    TMSConnector.SelectedLoad.LoadCache.DriverDamageSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherDamageSignature = null;
                    TMSConnector.SelectedLoad.LoadCache.DriverDamageSignee = null;
                    TMSConnector.SelectedLoad.LoadCache.OtherDamageSignee = null;
                    TMSConnector.SelectedSubloadDropoff.LoadCache.DropOffSignatures = Signatures.SignaturesNone;

                    GetAndRefreshLoads();
                }

            }
            catch (Exception ex)
            {
                // Every exception becomes false, including one thrown by the blocking reload after
                // a successful signing.
                success = false;
            }

            return success;

        }

        /// <summary>
        /// Sends the vehicle damage images to server.
        /// </summary>
        /// <returns><c>true</c>, if the vehicle damage images were sent, <c>false</c> otherwise.</returns>
        public async Task<bool> SendVehicleDamageImagesToServer()
        {
            // Uploads each picture in TMSConnector.Pictures one at a time on a background task,
            // all over the same connection. True only if none of the uploads threw.
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                var request = new AuthorizeRequest { token = loginToken };
                // The selected vehicle's ID must parse as an int, or FormatException is thrown
                // before any upload.
                int id = int.Parse(TMSConnector.SelectedVehicle.ID);
                bool sent = true;

                foreach (var picture in TMSConnector.Pictures)
                {
                    try
                    {
                        // Only WebException is caught, so the next picture is still tried after a
                        // network failure. Any other exception ends the method and skips the
                        // remaining pictures.
                        await Task.Run(() => serviceConnection.SaveVehicleDamagePictures(request, id, picture.Image, picture.Note, picture.Name));
                        
                    }
                    catch (WebException ex)
                    {
                        Console.WriteLine(ex);
                        sent = false;
                    }
                }
                return sent;
            }
        }

        /// <summary>
        /// A failed upload does not stop the others; false is returned when any of them failed.
        /// </summary>
        public bool SendVehicleDamageImagesToServerSync()
        {
            using (var serviceConnection = new DriverPortal())
            {
                serviceConnection.EPODHeaderValue = header;
                var request = new AuthorizeRequest { token = loginToken };
                int id = int.Parse(TMSConnector.SelectedVehicle.ID);
                bool sent = true;

                foreach (var picture in TMSConnector.Pictures)
                {
                    try
                    {
                        serviceConnection.SaveVehicleDamagePictures(request, id, picture.Image, picture.Note, picture.Name);
                    }
                    catch (Exception ex)
                    {
                        // Unlike the async version, every exception type is caught here. The loop
                        // then goes on to the next picture.
                        sent = false;
                    }
                }
                return sent;
            }
        }


        /// <summary>
        /// Sends the pickup ePOD to the chosen addresses. Returns false only when an exception is
        /// thrown, and logs it. Any result the service returns is not read.
        /// </summary>
        public bool EmailPickupePOD(int loadID, List<EmailListItem> emails, string pickupLocationType, string pickupLocationCode)
        {
            bool success = true;
            try
            {

                using (var serviceConnection = new DriverPortal())
                {
                    serviceConnection.EPODHeaderValue = header;
                    // Every address is tagged Pickup, whatever WorkFlow the list item already
                    // holds. Email, Type, Code and both flags are copied over.
                    serviceConnection.EmailPickupePODSelectPdf(new AuthorizeRequest { token = loginToken }, loadID, emails.Select((EmailListItem e) => new LocationEmail { Email = e.Email, Type = e.Type, Code = e.Code, WorkFlow = Workflow.Pickup, IsPrimaryEmail = e.IsPrimaryEmail, IsNewEmail = e.IsNewEmail }).ToArray(), pickupLocationType, pickupLocationCode);
                }

            }
            catch (Exception ex)
            {
                // Logged with the same tag as the other methods, and then reported as false.
                Log.Debug("TMSLogger", ex.ToString());
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Dropoff twin of EmailPickupePOD. A thrown exception is logged and gives false, and
        /// success means only that the call did not throw.
        /// </summary>
        public bool EmailDropoffePOD(int loadID, List<EmailListItem> emails, string dropoffLocationType, string dropoffLocationCode)
        {
            bool success = true;
            try
            {

                using (var serviceConnection = new DriverPortal())
                {
                    serviceConnection.EPODHeaderValue = header;
                    // Each email is tagged with the Dropoff workflow.
                    serviceConnection.EmaiDropoffePODSelectPdf(new AuthorizeRequest { token = loginToken }, loadID, emails.Select((EmailListItem e) => new LocationEmail { Email = e.Email, Type = e.Type, Code = e.Code, WorkFlow = Workflow.Dropoff, IsPrimaryEmail = e.IsPrimaryEmail, IsNewEmail = e.IsNewEmail }).ToArray(), dropoffLocationType, dropoffLocationCode);
                }

            }
            catch (Exception ex)
            {
                Log.Debug("TMSLogger", ex.ToString());
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Emails the manifest, Bill of Ladings and pickup pdf to the given address.
        /// </summary>
        /// <param name="emailAddress">email address to send the pdf to.</param>
        public void EmailPickupDocuments(string emailAddress)
        {
            // Sends to one address for the selected load, passing LoadID as a string. Exceptions
            // reach the caller.
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                serviceConnection.EmailPickupDocuments(new AuthorizeRequest { token = loginToken }, emailAddress, TMSConnector.SelectedLoad.LoadID);

            }
        }

        /// <summary>
        /// Same as the one-argument overload, but the save flag is passed through to the server's
        /// save-option call.
        /// </summary>
        public void EmailPickupDocuments(string emailAddress, bool saveLocationEmail)
        {
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                serviceConnection.EmailPickupDocumentsOptionSave(new AuthorizeRequest { token = loginToken }, emailAddress, TMSConnector.SelectedLoad.LoadID, saveLocationEmail);

            }
        }

        /// <summary>
        /// Emails the manifest, Bill of Ladings and dropoff pdf to the given address.
        /// </summary>
        /// <param name="emailAddress">email address to send the pdf to.</param>
        public void EmailDropOffDocuments(string emailAddress)
        {
            // Dropoff twin of EmailPickupDocuments. No result is returned and errors are not
            // caught.
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                serviceConnection.EmailDropOffDocuments(new AuthorizeRequest { token = loginToken }, emailAddress, TMSConnector.SelectedLoad.LoadID);
            }

        }

        /// <summary>
        /// Passes the save flag through to the dropoff save-option call. The selected load's LoadID
        /// goes as a string.
        /// </summary>
        public void EmailDropOffDocuments(string emailAddress, bool saveLocationEmail)
        {
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                serviceConnection.EmailDropOffDocumentsOptionSave(new AuthorizeRequest { token = loginToken }, emailAddress, TMSConnector.SelectedLoad.LoadID, saveLocationEmail);
            }

        }

        /// <summary>
        /// The document type is passed through unchanged. The load id is converted with
        /// Convert.ToInt32, so a non-numeric LoadID throws FormatException.
        /// </summary>
        public void EmailDocuments(string type, string emailAddress, string locationCode, string locationType)
        {
            using (var serviceConnection = new DriverPortal())
            {

                serviceConnection.EPODHeaderValue = header;

                // The service takes locationType before locationCode, the reverse of this method's
                // parameter order, and the address comes last.
                serviceConnection.EmailePODSelectPdf(new AuthorizeRequest { token = loginToken }, type, Convert.ToInt32(TMSConnector.SelectedLoad.LoadID), locationType, locationCode, emailAddress);
            }
        }

    }
}
