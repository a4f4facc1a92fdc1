/*
 * Checks this machine's license against a remote licensing server over REST and registers or
 * removes the machine there. GetFingerPrint builds a machine identity from WMI hardware serials
 * and the machine name. License and LicenseAsync send that identity and the key to the
 * validate-key action through ActivateLicense, then map the returned code through EvaluateLicense
 * to true, false or null. On null they try AddMachine followed by a second validation.
 * DeactivateMachine and DeactivateMachineAsync delete the machine record with a bearer token, and
 * LicenseInfo returns selected license fields as strings.
 */
using EndPoints.Common;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Management;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EndPoints.License
{
    /// <summary>
    /// Holds no fields, so every network method builds its own RestClient from the CommonVariables
    /// URL and account id. The synchronous and async methods send the same requests and branch the
    /// same way, so a change to one usually needs the same change in its twin.
    /// </summary>
    internal static  class LicenseHandler
    {
        /// <summary>
        /// Generates fingerprint of this machine. It uses composite info about processor id, serial numbers of
        /// disk drives, motherboard and memory info and machine name.
        /// </summary>
        /// <returns></returns>
        internal static string GetFingerPrint()
        {
            // Values are appended in a fixed order (processors, disk drives, baseboard, memory
            // modules, machine name) and joined with no separator. So processor ABC, disk D1 and
            // machine PC give ABCD1PC. Changing the order or any query changes the fingerprint,
            // and the server then sees a different machine.
            List<string> items = new List<string>();
            ManagementObjectSearcher processors = new ManagementObjectSearcher("select * from win32_processor");
            foreach (var processor in processors.Get())
            {
                // The null check guards the ToString call; a processor with no id simply
                // contributes nothing to the fingerprint.
                if (processor.Properties["processorID"].Value != null)
                {
                    items.Add(processor.Properties["processorID"].Value.ToString());
                }
            }
            // Each disk drive that reports a serial adds one entry, so attaching or removing such
            // a drive changes the result.
            ManagementObjectSearcher hdds = new ManagementObjectSearcher("select * from Win32_DiskDrive");
            foreach (var hdd in hdds.Get())
            {
                if (hdd.Properties["SerialNumber"].Value != null)
                {
                    items.Add(hdd.Properties["SerialNumber"].Value.ToString());
                }
            }

            ManagementObjectSearcher computerMotherboard = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            foreach (var mobo in computerMotherboard.Get())
            {
                if (mobo.Properties["SerialNumber"].Value != null)
                {
                    items.Add(mobo.Properties["SerialNumber"].Value.ToString());
                }
            }
            // Adds one entry per memory module that reports a serial, in the order WMI enumerates
            // them.
            ManagementObjectSearcher physicalMemory = new ManagementObjectSearcher("select * from Win32_PhysicalMemory");
            foreach (var memory in physicalMemory.Get())
            {
                if (memory.Properties["SerialNumber"].Value != null)
                {
                    items.Add(memory.Properties["SerialNumber"].Value.ToString());
                }
            }
            // The machine name is appended unconditionally, so renaming the computer also changes
            // the fingerprint.
            string machineName = System.Environment.MachineName;
            items.Add(machineName);
            // Concatenates with an empty separator. Different hardware lists can therefore join to
            // the same text, e.g. AB + C and A + BC.
            return String.Join(string.Empty, items.ToArray());
        }
        /// <summary>
        /// Activate license and create fingerprint or read license file for evalution.
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <param name="licenseToken"></param>
        /// <param name="preload"></param>
        /// <returns></returns>
        internal static bool? License(string licenseKey, string licenseToken, bool preload)
        {
            // Generate machine fingerprint and authenticate current license
            string v = GetFingerPrint();

            // The request is sent only when both the fingerprint and the key are non-empty;
            // otherwise the final else writes to the Rhino command line and returns false.
            if (v != String.Empty && licenseKey != "")
            {
                var response = ActivateLicense(v, licenseKey);
                if (response != null)
                {
                    // NOT_FOUND is handled here so the "does not exist" message respects preload.
                    // EvaluateLicense's own NOT_FOUND case is only reached by the second
                    // validation after AddMachine.
                    if (response.meta.code != "NOT_FOUND")//FULL LICENSE KEY AS INPUT PARAMETER
                    {
                        var evaluateLicense = EvaluateLicense(response.meta.code, preload);
                        // Read before the result is known, though only the machine-registration
                        // branch uses it.
                        string licenseId = response.data.id;
                        if (evaluateLicense == true)//VALID
                        {
                            return true;
                        }
                        else if (evaluateLicense == false)//INVALID
                        {
                            return false;
                        }
                        else//WRONG MACHINE ACTIVATION
                        {
                            // A null evaluation means the key exists but this fingerprint is not
                            // registered for it (scope mismatch, no machine or no machines).
                            // Example: the first validation returns FINGERPRINT_SCOPE_MISMATCH,
                            // giving null; AddMachine gets 201 and returns true; the second
                            // validation returns VALID, so the method returns true.
                            bool? addMachine = AddMachine(v, licenseId, licenseToken);
                            if (addMachine == true)
                            {
                                // Validates again instead of assuming success, so the answer comes
                                // from the server after registration.
                                response = ActivateLicense(v, licenseKey);
                                if (response == null)
                                {
                                    return false;
                                }
                                else
                                {
                                    evaluateLicense = EvaluateLicense(response.meta.code, preload);

                                    if (evaluateLicense == true)
                                    {
                                        return true;
                                    }
                                    else if (evaluateLicense == false)
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        // The server still reports a machine-related or unknown
                                        // code after registration, so the result stays
                                        // undetermined.
                                        return null;
                                    }
                                }
                            }
                            else if (addMachine == false)
                                return false;
                            // Reached when AddMachine returned null, i.e. a status other than 201
                            // or 422; the caller receives null rather than false.
                            return null;

                        }
                    }
                    else
                    {
                        // preload selects the output channel: a dialog for interactive calls, the
                        // Rhino command line when true.
                        if (preload == false)
                            MessageBox.Show("License does not exist.");
                        else
                            Rhino.RhinoApp.WriteLine("License does not exist.");
                        return false;
                    }
                }
                else
                {
                    // ActivateLicense returns null both for an unparseable body and for a missing
                    // one, so this message covers both.
                    Rhino.RhinoApp.WriteLine("Cannot obtain license response.");
                    return false;
                }
            }
            else
            {
                Rhino.RhinoApp.WriteLine("Cannot obtain machine fingerprint.");
                return false;
            }
        }
        /// <summary>
        /// Activate license asynchronously and create fingerprint or read license file for evalution.
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <param name="licenseToken"></param>
        /// <param name="preload"></param>
        /// <returns></returns>
        internal static async Task<bool?> LicenseAsync(string licenseKey, string licenseToken, bool preload)
        {
            // Generate machine fingerprint and authenticate current license
            string fingerPrint = GetFingerPrint();

            if (fingerPrint != String.Empty && licenseKey != "")
            {
                var response = await ActivateLicenseAsync(fingerPrint, licenseKey);
                if (response != null)
                {
                    if (response.meta.code != "NOT_FOUND")//FULL LICENSE KEY AS INPUT PARAMETER
                    {
                        // Unlike License, the license id is read only after the evaluation came
                        // back null, when registration is actually attempted.
                        var evaluateLicense = EvaluateLicense(response.meta.code, preload);

                        if (evaluateLicense == true)//VALID
                        {
                            return true;
                        }
                        else if (evaluateLicense == false)//INVALID
                        {
                            return false;
                        }

                        string licenseId = response.data.id;

                        // AddMachineAsync shows its own dialogs on failure and takes no preload
                        // flag, so those messages appear even during a preload check.
                        bool? addMachine = await AddMachineAsync(fingerPrint, licenseId, licenseToken);
                        if (addMachine == true)
                        {
                            response = await ActivateLicenseAsync(fingerPrint, licenseKey);
                            if (response == null)
                            {
                                return false;
                            }
                            else
                            {
                                evaluateLicense = EvaluateLicense(response.meta.code, preload);

                                if (evaluateLicense == true)
                                {
                                    return true;
                                }
                                else if (evaluateLicense == false) 
                                {
                                    return false;
                                }
                                else
                                {
                                    return null;
                                }
                            }
                        }
                        else if(addMachine == false)
                            return false;
                        // AddMachineAsync returned null (unauthorized or any other unexpected
                        // status), so the result stays undetermined.
                        return null;

                    }
                    else
                    {
                        if (preload == false)
                            MessageBox.Show("License does not exist.");
                        else
                            Rhino.RhinoApp.WriteLine("License does not exist.");
                        return false;
                    }
                }
                else
                {
                    Rhino.RhinoApp.WriteLine("Cannot obtain license response.");
                    return false;
                }
            }
            else
            {
                Rhino.RhinoApp.WriteLine("Cannot obtain machine fingerprint.");
                return false;
            }
        }

        /// <summary>
        /// Activate machine 
        /// </summary>
        /// <param name="fingerPrint"></param>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        internal static LicenseResponse ActivateLicense(string fingerPrint, string licenseKey)
        {
            // The base URL carries the account path, and the request resource is relative to it.
            var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

            var request = new RestRequest("licenses/actions/validate-key", Method.Post);

            // Both headers use the JSON:API media type that the server's endpoints take and
            // return.
            request.AddHeader("Content-Type", "application/vnd.api+json");
            request.AddHeader("Accept", "application/vnd.api+json");
            // Sends meta.key plus meta.scope.fingerprint. The scope ties validation to this
            // machine, so the server can answer with fingerprint-specific codes such as
            // FINGERPRINT_SCOPE_MISMATCH.
            request.AddJsonBody(new
            {
                meta = new
                {
                    key = licenseKey,
                    scope = new
                    {
                        fingerprint = fingerPrint
                    }
                }
            });

            // The HTTP status is not checked; whatever body came back is handed to the parser.
            var response = client.Execute(request);//PARSE RESPONSE
            LicenseResponse LicenseResponse = null;
            // Any deserialization failure, including a null or empty body, is swallowed and turned
            // into a null return, which callers treat as "no response".
            try
            {
                LicenseResponse = JsonSerializer.Deserialize<LicenseResponse>(response.Content);
                
            }
            catch (Exception)
            {
                LicenseResponse = null;
            }

            return LicenseResponse;
        }
        /// <summary>
        /// Activate machine. Asynchronously
        /// </summary>
        /// <param name="fingerPrint"></param>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        internal static async Task<LicenseResponse> ActivateLicenseAsync(string fingerPrint, string licenseKey)
        {
            var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

            var request = new RestRequest("licenses/actions/validate-key", Method.Post);

            request.AddHeader("Content-Type", "application/vnd.api+json");
            request.AddHeader("Accept", "application/vnd.api+json");
            request.AddJsonBody(new
            {
                meta = new
                {
                    key = licenseKey,
                    scope = new
                    {
                        fingerprint = fingerPrint
                    }
                }
            });

            var response = await client.ExecuteAsync(request);//PARSE RESPONSE
            LicenseResponse LicenseResponse = null;
            try
            {
                LicenseResponse = JsonSerializer.Deserialize<LicenseResponse>(response.Content);
                
            }
            catch (Exception)
            {
                LicenseResponse = null;
                
            }

            return LicenseResponse;
        }
        /// <summary>
        /// Evaluate License Response and returns bool or null if something is wrong.
        /// </summary>
        /// <param name="licenseResponse"></param>
        /// <param name="preload"></param>
        /// <returns></returns>
        private static bool? EvaluateLicense(string licenseResponse, bool preload)
        {
            // Starts as null, so a code not listed below, or a null code, yields null. Callers
            // treat that like a machine mismatch and try to register the machine.
            bool? isVerified = null;
            switch (licenseResponse)
            {
                case "VALID":
                    isVerified = true;
                    // Dialogs appear only when preload is false, so background checks stay silent;
                    // this method writes nothing to the command line.
                    if(preload == false)
                        MessageBox.Show("License was successfully validated.");
                    break;
                // The three machine-related codes return null rather than false, because they can
                // be resolved by adding this machine to the license.
                case "FINGERPRINT_SCOPE_MISMATCH":
                    isVerified = null;
                    break;
                case "NO_MACHINES":
                    isVerified = null;
                    break;
                case "NO_MACHINE":
                    isVerified = null;
                    break;
                // Both seat-limit codes return false, since registering another machine would not
                // help.
                case "TOO_MANY_CORES":
                    isVerified = false;
                    if (preload == false)
                        MessageBox.Show("No avialbe licenses.");
                    break;
                case "TOO_MANY_MACHINES":
                    isVerified = false;
                    if (preload == false)
                        MessageBox.Show("No avialbe licenses.");
                    break;
                case "EXPIRED":
                    isVerified = false;
                    if (preload == false)
                        MessageBox.Show("License expired.");
                    break;
                case "OVERDUE":
                    isVerified = false;
                    if (preload == false)
                        MessageBox.Show("License overdue.");
                    break;
                case "SUSPENDED":
                    isVerified = false;
                    if (preload == false)
                        MessageBox.Show("License suspended.");
                    break;
                // Returns false like the other terminal states. License and LicenseAsync intercept
                // NOT_FOUND from the first validation, so this case only sees the second one.
                case "NOT_FOUND": //OCHRANA PŘED ŠPATNÝM ID
                    isVerified = false;
                    if (preload == false)
                        MessageBox.Show("License not found.");
                    break;
            }

            return isVerified;

        }
        /// <summary>
        /// Add wrong machine.
        /// </summary>
        /// <param name="fingerPrint"></param>
        /// <param name="licenseID"></param>
        /// <param name="licenseToken"></param>
        /// <returns></returns>
        internal static bool? AddMachine(string fingerPrint, string licenseID, string licenseToken)
        {

            var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

            // Creates a new machine record on the server linked to the given license.
            var request = new RestRequest("machines", Method.Post);//ADDS MACHINE iD


            request.AddHeader("Content-Type", "application/vnd.api+json");
            request.AddHeader("Accept", "application/vnd.api+json");
            // The license token authorizes machine creation. Without a valid token the server
            // answers with a status other than 201 or 422, and the method returns null.
            request.AddHeader("Authorization", "Bearer " + licenseToken);//USE ACTIVATION TOKEN FROM LICENSE
            // JSON:API resource object: the fingerprint is the machine attribute, and the license
            // is referenced by id under relationships.
            request.AddJsonBody(new
            {
                data = new
                {
                    type = "machines",
                    attributes = new
                    {
                        fingerprint = fingerPrint
                    },
                    relationships = new
                    {
                        license = new
                        {
                            data = new
                            {
                                type = "licenses",
                                id = licenseID
                            }
                        }
                    }
                }
            });
            // This synchronous variant shows no messages; callers learn the outcome only from the
            // return value.
            var response = client.Execute(request);

            // 201 Created means registered (true), 422 means the machine limit was reached
            // (false), and any other status returns null.
            if (response.StatusCode == HttpStatusCode.Created)
                return true;
            else if (response.StatusCode == (System.Net.HttpStatusCode)422)
                return false;//machine limit reached
            return null;//unknown error or something failed
        }
        /// <summary>
        /// Add wrong machine. Asynchronously.
        /// </summary>
        /// <param name="fingerPrint"></param>
        /// <param name="licenseID"></param>
        /// <param name="licenseToken"></param>
        /// <returns></returns>
        internal static async Task<bool?> AddMachineAsync(string fingerPrint, string licenseID, string licenseToken)
        {

            var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

            var request = new RestRequest("machines", Method.Post);//ADDS MACHINE iD


            request.AddHeader("Content-Type", "application/vnd.api+json");
            request.AddHeader("Accept", "application/vnd.api+json");
            request.AddHeader("Authorization", "Bearer " + licenseToken);//USE ACTIVATION TOKEN FROM LICENSE
            request.AddJsonBody(new
            {
                data = new
                {
                    type = "machines",
                    attributes = new
                    {
                        fingerprint = fingerPrint
                    },
                    relationships = new
                    {
                        license = new
                        {
                            data = new
                            {
                                type = "licenses",
                                id = licenseID
                            }
                        }
                    }
                }
            });
            var response = await client.ExecuteAsync(request);
            if (response.StatusCode == HttpStatusCode.Created)
                return true;
            else if (response.StatusCode == (System.Net.HttpStatusCode)422)
            {
                // Shown unconditionally, unlike EvaluateLicense's messages, which depend on
                // preload.
                MessageBox.Show("No avialbe licenses.");
                return false;//machine limit reached
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                // 401 is separated only to give a specific message; the result is the same null as
                // any other failure.
                MessageBox.Show("Wrong input, unauthorized access.");
                return null;//unknown error or something failed
            }
            MessageBox.Show("Hoops,something went wrong and machine was not aded.");
            return null;//unknown error or something failed
        }
        /// <summary>
        /// Deactivate machine.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal static void DeactivateMachine(object sender, EventArgs e)
        {
            // Reads the license file from the folder containing the assembly. It must have exactly
            // two lines, and the second line is used as the bearer token; the first is not used
            // here.
            List<string> text = WriteRead.ReadBinFileByLines((System.IO.Path.GetDirectoryName(CommonVariables.assemblyPath) + "\\")
                , CommonVariables.licenseFile);
            // A missing file or any other line count makes the method do nothing, with no message.
            if (text != null && text.Count == 2)
            {
                string fingerPrint = GetFingerPrint();
                if (fingerPrint != string.Empty)
                {
                    var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

                    // The machine is addressed by the fingerprint in the path, so the fingerprint
                    // must match the one registered earlier; changed hardware makes the request
                    // target a different id.
                    var request = new RestRequest("machines/" + fingerPrint, Method.Delete);
                    request.AddHeader("Accept", "application/vnd.api+json");
                    request.AddHeader("Authorization", "Bearer " + text[1]);

                    // The status code is not passed back. The (sender, e) signature matches
                    // EventHandler, so the method can be attached directly to a UI event.
                    var response = client.Execute(request);
                    var code = response.StatusCode;
                }
            }
        }
        /// <summary>
        /// Deactivate machine asynchronously.
        /// </summary>
        /// <returns></returns>
        internal static async Task<bool> DeactivateMachineAsync()
        {
            // Reads the same license file and expects the same two-line layout as
            // DeactivateMachine.
            List<string> text = WriteRead.ReadBinFileByLines((System.IO.Path.GetDirectoryName(CommonVariables.assemblyPath) + "\\")
                , CommonVariables.licenseFile);
            if (text != null && text.Count == 2)
            {
                string fingerPrint = GetFingerPrint();
                if (fingerPrint != string.Empty)
                {
                    var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

                    var request = new RestRequest("machines/" + fingerPrint, Method.Delete);
                    request.AddHeader("Accept", "application/vnd.api+json");
                    request.AddHeader("Authorization", "Bearer " + text[1]);

                    var response = await client.ExecuteAsync(request);
                    // 204 No Content is the only status treated as a successful deletion; every
                    // other status shows a dialog and returns false.
                    if (response.StatusCode == HttpStatusCode.NoContent)
                        return true;
                    else
                    {
                        MessageBox.Show("Hoops, something went wrong.");
                        return false;
                    }
                        
                }
                // Reached when the fingerprint is empty; no request is sent.
                MessageBox.Show("Hoops, something went wrong. No fingerprint.");
                return false;
                
            }
            else if(CommonVariables.licenseToken != string.Empty)
            {
                // Fallback for a missing or malformed license file: the in-memory
                // CommonVariables.licenseToken is used as the bearer token instead, and this
                // branch is skipped when that token is empty.
                string fingerPrint = GetFingerPrint();
                if (fingerPrint != string.Empty)
                {
                    var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

                    var request = new RestRequest("machines/" + fingerPrint, Method.Delete);
                    request.AddHeader("Accept", "application/vnd.api+json");
                    request.AddHeader("Authorization", "Bearer " + CommonVariables.licenseToken);

                    var response = await client.ExecuteAsync(request);
                    // Same success rule as the file-based branch: only 204 counts.
                    if (response.StatusCode == HttpStatusCode.NoContent)
                        return true;
                    else
                    {
                        MessageBox.Show("Hoops, something went wrong.");
                        return false;
                    }

                }
                MessageBox.Show("Hoops, something went wrong. No fingerprint.");
                return false;
            }
            // Neither a usable license file nor a non-empty in-memory token was available.
            MessageBox.Show("License file was not found. Nothing to deactivate.");
            return false;
            
        }
        /// <summary>
        /// Get license info.
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        internal static string[] LicenseInfo(string licenseKey)
        {
            // Fixed layout: 0 max licenses, 1 registered machine count, 2 days until expiry, 3
            // license id, 4 key, 5 company, 6 owner. Callers depend on these indexes.
            string[] info = new string[7];
            // Sends the same fingerprint-scoped validation as ActivateLicense, so the response
            // carries the full license data.
            string fingerPrint = GetFingerPrint();
            var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

            var request = new RestRequest("licenses/actions/validate-key", Method.Post);//VALIDATE

            request.AddHeader("Content-Type", "application/vnd.api+json");
            request.AddHeader("Accept", "application/vnd.api+json");

            string scope;
            scope = fingerPrint;

            request.AddJsonBody(new
            {
                meta = new
                {
                    key = licenseKey,
                    scope = new
                    {
                        fingerprint = scope
                    }
                }
            });
            var response = client.Execute(request);

            // Unlike ActivateLicense, parsing is not wrapped in try/catch, so parse errors and
            // missing fields surface as exceptions to the caller.
            LicenseResponse LicenseResponse = JsonSerializer.Deserialize<LicenseResponse>(response.Content);

            System.DateTime firstDate = LicenseResponse.data.attributes.expiry;
            System.DateTime secondDate = System.DateTime.Today;

            // Subtract gives a TimeSpan, and Days keeps only whole days truncated toward zero. An
            // expiry 10 days 6 hours after today's midnight gives 10; an expiry already passed
            // gives a negative number.
            int value = firstDate.Subtract(secondDate).Days;
            // Convert.ToString turns numbers into text with the current culture; the company and
            // owner strings are stored as received.
            info[0] = Convert.ToString(LicenseResponse.data.attributes.metadata.maxLicenses);
            info[1] = Convert.ToString(LicenseResponse.data.relationships.machines.meta.count);
            info[2] = Convert.ToString(value);
            info[3] = Convert.ToString(LicenseResponse.data.id);
            info[4] = Convert.ToString(LicenseResponse.data.attributes.key);
            info[5] = LicenseResponse.data.attributes.metadata.company;
            info[6] = LicenseResponse.data.attributes.metadata.owner;
            return info;
        }
        /// <summary>
        /// Get license info. Asynchronously.
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <returns></returns>
        internal static async Task<string[]> LicenseInfoAsnyc(string licenseKey)
        {
            // Same seven-slot layout as LicenseInfo, so callers can use either variant.
            string[] info = new string[7];
            string fingerPrint = GetFingerPrint();
            var client = new RestClient(CommonVariables.keygenURL + "/v1/accounts/" + CommonVariables.keygenID);

            var request = new RestRequest("licenses/actions/validate-key", Method.Post);//VALIDATE

            request.AddHeader("Content-Type", "application/vnd.api+json");
            request.AddHeader("Accept", "application/vnd.api+json");

            string scope;
            scope = fingerPrint;

            request.AddJsonBody(new
            {
                meta = new
                {
                    key = licenseKey,
                    scope = new
                    {
                        fingerprint = scope
                    }
                }
            });
            // Only the request is awaited; the fingerprint lookup above still runs synchronously
            // on the calling thread.
            var response =await client.ExecuteAsync(request);

            // Exceptions from parsing or from missing fields surface through the returned task.
            LicenseResponse LicenseResponse = JsonSerializer.Deserialize<LicenseResponse>(response.Content);

            System.DateTime firstDate = LicenseResponse.data.attributes.expiry;
            System.DateTime secondDate = System.DateTime.Today;

            // Same whole-day count as LicenseInfo; it is negative once the expiry date has passed.
            int value = firstDate.Subtract(secondDate).Days;
            info[0] = Convert.ToString(LicenseResponse.data.attributes.metadata.maxLicenses);
            info[1] = Convert.ToString(LicenseResponse.data.relationships.machines.meta.count);
            info[2] = Convert.ToString(value);
            info[3] = Convert.ToString(LicenseResponse.data.id);
            info[4] = Convert.ToString(LicenseResponse.data.attributes.key);
            info[5] = LicenseResponse.data.attributes.metadata.company;
            info[6] = LicenseResponse.data.attributes.metadata.owner;
            return info;
        }
    }
}
