/*
 * Copies WCF client settings from one configuration file into another, and reports whether a
 * source file's client endpoint already exists in a destination file, for callers that reach it
 * through COM. MergeConfigFiles opens both files as mapped executable configurations and takes
 * each file's system.serviceModel section group. It then copies endpoint behaviors, bindings of
 * twelve kinds and client endpoints into the destination objects, and saves only when all three
 * steps finish. CheckConfigurationExists opens the same pair of files without saving either one,
 * and walks the source endpoints until the first one whose contract and name also occur in the
 * destination. Both methods report outcomes as strings, except for failures raised before their
 * try blocks while opening the files and reading the section groups.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace MgWCFHelper
{
    /// <summary>
    /// COM clients find this interface by its fixed Guid. InterfaceIsIUnknown exposes it as a
    /// vtable interface without IDispatch, so compiled clients depend on both the Guid and the
    /// order of the methods.
    /// </summary>
    [ComVisible(true)]
    [Guid("12F0B312-5809-4719-AA62-39D4BB1A6210")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMgWcfHelper
    {
        /// <summary>
        /// Strings cross as BSTRs and the flag as a 4-byte Win32 BOOL, so a native caller passes
        /// any nonzero value for true.
        /// </summary>
        string MergeConfigFiles( 
			[MarshalAs(UnmanagedType.BStr)]string sourceFilePath, 
			[MarshalAs(UnmanagedType.BStr)] string destFilePath, 
            [MarshalAs(UnmanagedType.Bool)]bool overwriteExisting);
        /// <summary>
        /// Returns ERROR_CONFIG_NOT_EXIST, ELEMENT_ALREADY_EXIST_IN_CONFIG, EXACT_CONFIG_MATCH, or
        /// a text beginning "UnExpected Fatal error: ".
        /// </summary>
        string CheckConfigurationExists( 
            [MarshalAs(UnmanagedType.BStr)]string sourceConfigFilePath,
            [MarshalAs(UnmanagedType.BStr)] string destConfigFilePath);
    }

    /// <summary>
    /// Keeps no fields: each call builds fresh Configuration objects from the paths it is given.
    /// </summary>
    public class MgWcfHelper : IMgWcfHelper
    {
        public string MergeConfigFiles(string sourceConfigFilePath, string destConfigFilePath, bool overwriteExistingEntry)
        {
            // Stays "SUCCESS" unless the merge or Save throws, in which case the exception message
            // replaces it.
            string result = "SUCCESS";

            // ConfigurationUserLevel.None opens the named file without the per-user roaming and
            // local levels on top.
            var sourceFileMap = new ExeConfigurationFileMap() { ExeConfigFilename = sourceConfigFilePath };
            var sourceConfiguration = ConfigurationManager.OpenMappedExeConfiguration(sourceFileMap, ConfigurationUserLevel.None);

            var destFileMap = new ExeConfigurationFileMap() { ExeConfigFilename = destConfigFilePath };
            var destConfiguration = ConfigurationManager.OpenMappedExeConfiguration(destFileMap, ConfigurationUserLevel.None);


            // The two opens and these two calls sit outside the try, so their exceptions reach a
            // COM caller as a failed call rather than as the returned string.
            ServiceModelSectionGroup sourceSectiongGroup = ServiceModelSectionGroup.GetSectionGroup(sourceConfiguration);
            ServiceModelSectionGroup destSectionGroup = ServiceModelSectionGroup.GetSectionGroup(destConfiguration);

            try
            {
                MergeServiceModelSection(sourceSectiongGroup, destSectionGroup, overwriteExistingEntry);
                // Save runs only after all three merges succeed, so a throw partway through leaves
                // the destination file on disk as it was.
                destConfiguration.Save();
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Nothing is written here; each step changes only the destination objects in memory, and
        /// MergeConfigFiles saves them afterwards.
        /// </summary>
        private void MergeServiceModelSection(ServiceModelSectionGroup sourceSectiongGroup, ServiceModelSectionGroup destSectionGroup, bool overwriteExistingEntry)
        {
            MergeBehaviors(sourceSectiongGroup.Behaviors, destSectionGroup.Behaviors, overwriteExistingEntry);
            MergeBindings(sourceSectiongGroup.Bindings, destSectionGroup.Bindings, overwriteExistingEntry);
            MergeClientSection(sourceSectiongGroup.Client, destSectionGroup.Client, overwriteExistingEntry);
        }

        /// <summary>
        /// Copies every client endpoint in the source into the destination, matching existing
        /// entries by contract and name.
        /// </summary>
        private void MergeClientSection(ClientSection sourceClientSection, ClientSection destClientSection, bool overwriteExistingEntry)
        {
            foreach (ChannelEndpointElement endpointElementSource in sourceClientSection.Endpoints)
            {
                // With overwrite on, a destination endpoint with the same key is removed first, so
                // Add puts in the source's version. With overwrite off, the source element goes
                // straight to Add and any clash is left to the collection; if Add throws, the
                // merge stops before Save.
                if (overwriteExistingEntry)
                {
                    var key = GetEndpointElementKey(endpointElementSource);
                    if (destClientSection.Endpoints.ContainsKey(key))
                    {
                        destClientSection.Endpoints.RemoveAt(key);
                    }
                }
                destClientSection.Endpoints.Add(endpointElementSource);
            }
        }

        /// <summary>
        /// Builds the lookup key for an endpoint from its contract and name; a null element gives a
        /// null key. Example: Contract "IOrders" and Name "primary" give
        /// "contractType:IOrders;name:primary", so two endpoints that share a contract but have
        /// different names get distinct keys.
        /// </summary>
        private string GetEndpointElementKey(ChannelEndpointElement endpointElement)
        {
            string key = null;
            if (endpointElement != null)
            {
                key = string.Format("contractType:{0};name:{1}", endpointElement.Contract, endpointElement.Name);
            }
                
            return key;
        }

        private void MergeBehaviors(BehaviorsSection sourceBehaviorSection, BehaviorsSection destBehaviorSection, bool overwriteExistingEntry)
        {
            // Only endpoint behaviors are copied; service behaviors in the source are left out.
            // Each behavior is matched by Name and follows the same remove-then-add step as the
            // endpoints.
            foreach (EndpointBehaviorElement behaviorElementSource in sourceBehaviorSection.EndpointBehaviors)
            {
                if (overwriteExistingEntry)
                {
                    if (destBehaviorSection.EndpointBehaviors.ContainsKey(behaviorElementSource.Name))
                    {
                        destBehaviorSection.EndpointBehaviors.RemoveAt(behaviorElementSource.Name);
                    }
                }
                destBehaviorSection.EndpointBehaviors.Add(behaviorElementSource);
            }
        }

        /// <summary>
        /// Copies named binding configurations for twelve binding kinds, one loop per kind, each
        /// matching by Name with the same remove-then-add step as the endpoints. Binding kinds
        /// without a loop here are never copied from the source.
        /// </summary>
        private void MergeBindings(BindingsSection sourceBindingSection, BindingsSection destBindingSection, bool overwriteExistingEntry)
        {
            //only  bindings supported by mgWCFHelper are added 

            foreach (BasicHttpBindingElement bindingSource in sourceBindingSection.BasicHttpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.BasicHttpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.BasicHttpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.BasicHttpBinding.Bindings.Add(bindingSource);
            }


            foreach (CustomBindingElement bindingSource in sourceBindingSection.CustomBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.CustomBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.CustomBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.CustomBinding.Bindings.Add(bindingSource);
            }


            foreach (MsmqIntegrationBindingElement bindingSource in sourceBindingSection.MsmqIntegrationBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.MsmqIntegrationBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.MsmqIntegrationBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.MsmqIntegrationBinding.Bindings.Add(bindingSource);
            }


            foreach (NetMsmqBindingElement bindingSource in sourceBindingSection.NetMsmqBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.NetMsmqBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.NetMsmqBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.NetMsmqBinding.Bindings.Add(bindingSource);
            }


            foreach (NetNamedPipeBindingElement bindingSource in sourceBindingSection.NetNamedPipeBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.NetNamedPipeBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.NetNamedPipeBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.NetNamedPipeBinding.Bindings.Add(bindingSource);
            }


            foreach (NetPeerTcpBindingElement bindingSource in sourceBindingSection.NetPeerTcpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.NetPeerTcpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.NetPeerTcpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.NetPeerTcpBinding.Bindings.Add(bindingSource);
            }


            foreach (NetTcpBindingElement bindingSource in sourceBindingSection.NetTcpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.NetTcpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.NetTcpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.NetTcpBinding.Bindings.Add(bindingSource);
            }


            foreach (WS2007FederationHttpBindingElement bindingSource in sourceBindingSection.WS2007FederationHttpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.WS2007FederationHttpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.WS2007FederationHttpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.WS2007FederationHttpBinding.Bindings.Add(bindingSource);
            }


            foreach (WS2007HttpBindingElement bindingSource in sourceBindingSection.WS2007HttpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.WS2007HttpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.WS2007HttpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.WS2007HttpBinding.Bindings.Add(bindingSource);
            }


            foreach (WSDualHttpBindingElement bindingSource in sourceBindingSection.WSDualHttpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.WSDualHttpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.WSDualHttpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.WSDualHttpBinding.Bindings.Add(bindingSource);
            }


            foreach (WSFederationHttpBindingElement bindingSource in sourceBindingSection.WSFederationHttpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.WSFederationHttpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.WSFederationHttpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.WSFederationHttpBinding.Bindings.Add(bindingSource);


            }

            // Last of the twelve loops; any further binding kind would need its own loop of this
            // shape before it is copied.
            foreach (WSHttpBindingElement bindingSource in sourceBindingSection.WSHttpBinding.Bindings)
            {
                if (overwriteExistingEntry)
                {
                    if (destBindingSection.WSHttpBinding.Bindings.ContainsKey(bindingSource.Name))
                    {
                        destBindingSection.WSHttpBinding.Bindings.RemoveAt(bindingSource.Name);
                    }
                }
                destBindingSection.WSHttpBinding.Bindings.Add(bindingSource);
            }

        }
        /// <summary>
        /// Reports how the destination relates to the source's client endpoints without saving
        /// either file. Only the first source endpoint whose key is found in the destination
        /// decides the answer; later endpoints are not examined.
        /// </summary>
        public string CheckConfigurationExists(string sourceConfigFilePath, string destConfigFilePath)
        {
            // Kept when no source endpoint's contract and name occur in the destination, which
            // includes a source with no client endpoints.
            string result = "ERROR_CONFIG_NOT_EXIST";
            var sourceFileMap = new ExeConfigurationFileMap() { ExeConfigFilename = sourceConfigFilePath };
            var sourceConfiguration = ConfigurationManager.OpenMappedExeConfiguration(sourceFileMap, ConfigurationUserLevel.None);

            var destFileMap = new ExeConfigurationFileMap() { ExeConfigFilename = destConfigFilePath };
            var destConfiguration = ConfigurationManager.OpenMappedExeConfiguration(destFileMap, ConfigurationUserLevel.None);
            
            
            ServiceModelSectionGroup sourceSectiongGroup = ServiceModelSectionGroup.GetSectionGroup(sourceConfiguration);
            ServiceModelSectionGroup destSectionGroup = ServiceModelSectionGroup.GetSectionGroup(destConfiguration);

            try
            {
                bool existsExactConfigMatch = false;
                foreach (ChannelEndpointElement endpointElementSource in sourceSectiongGroup.Client.Endpoints)
                {
                    // GetEndpointElementKey runs twice on a match, once for this test and once for
                    // the indexer below; both calls give the same string.
                    if(destSectionGroup.Client.Endpoints.ContainsKey(GetEndpointElementKey(endpointElementSource))){
                        result = "ELEMENT_ALREADY_EXIST_IN_CONFIG";
                        // Fetched by the same key so its fields can be compared one by one:
                        // Address with Uri equality, and the binding, configuration and contract
                        // names with string Equals.
                        var destEndpoint = destSectionGroup.Client.Endpoints[GetEndpointElementKey(endpointElementSource)];
                        // Address, binding type, binding configuration, contract, endpoint configuration
                        // and behaviour configuration must all be equal before the binding entry is
                        // checked. Any difference leaves the result at ELEMENT_ALREADY_EXIST_IN_CONFIG.
                        if (destEndpoint.Address == endpointElementSource.Address &&
                            destEndpoint.Binding.Equals(endpointElementSource.Binding) &&
                            destEndpoint.BindingConfiguration.Equals(endpointElementSource.BindingConfiguration) &&
                            destEndpoint.Contract.Equals(endpointElementSource.Contract) &&
                            destEndpoint.EndpointConfiguration.Equals(endpointElementSource.EndpointConfiguration) &&
                            destEndpoint.BehaviorConfiguration.Equals(endpointElementSource.BehaviorConfiguration))
                        {

                            // Looks for the destination binding collection whose BindingName
                            // equals the endpoint's Binding, then checks only that a configuration
                            // with the endpoint's BindingConfiguration name exists there, not its
                            // settings. Example: binding "netTcpBinding" with configuration
                            // "tcpLarge" gives EXACT_CONFIG_MATCH if the destination's
                            // netTcpBinding collection holds "tcpLarge".
                            foreach (BindingCollectionElement bindingCollection in destSectionGroup.Bindings.BindingCollections)
                            {
                                if (bindingCollection.BindingName == endpointElementSource.Binding)
                                {
                                    if (bindingCollection.ContainsKey(endpointElementSource.BindingConfiguration))
                                    {
                                        result = "EXACT_CONFIG_MATCH";
                                        existsExactConfigMatch = true;
                                        // Leaves only the binding-collection scan; the check below
                                        // ends the endpoint loop.
                                        break;                                        
                                    }
                                }
                            }
                        }
                        // After any key match the result is either EXACT_CONFIG_MATCH or
                        // ELEMENT_ALREADY_EXIST_IN_CONFIG, so this test always holds and the scan
                        // stops at the first matching endpoint.
                        if (existsExactConfigMatch || result.Contains("ELEMENT_ALREADY_EXIST_IN_CONFIG")) break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Replaces any status set earlier in the scan, so a caller sees only the prefixed
                // message.
                result = "UnExpected Fatal error: " + ex.Message;
            }

            return result;
        }
    }
}
