/*
 * Command-line tool that manages IIS virtual directories, ISAPI/CGI restrictions, application
 * pools and applications through WebManager. Main passes the arguments to ParseParms, which picks
 * an opType from the first argument and stores the remaining arguments in fields; DoAction then
 * reads those fields and calls the matching WebManager method. DoAction sets operationString just
 * before each call, so Main can start both the success line and any error line with the command
 * that ran. Failures arrive as exceptions, which Main turns into exit codes: -999, -888 or -777
 * for the alias-check results, 1 for anything else, and 0 on success or when the usage banner is
 * shown.
 */
using System;

namespace CrtVDir_IIS7
{
    class CrtVDir_IIS7
    {
        /// <summary>
        /// These three values are both the literals that WebManager.ValidateAliasName returns and
        /// the exit codes Main reports, so they must stay equal to the numbers hard-coded there.
        /// </summary>
        private const int ERROR_INVALID_ALIASNAME = -999;
        private const int ERROR_ALIAS_EXIST_DIFF_NAME = -888;
        private const int ERROR_ALIAS_EXIST_SAME_NAME = -777;

        /// <summary>
        /// ParseParms sets exactly one of these per run from the keyword in args[0], and DoAction
        /// switches on it.
        /// </summary>
        private enum opType
        {
            CREATE_VIR_DIR = 0,
            DELETE_VIR_DIR,
            ADD_ISAPI_CGI_PERMISSION,
            REMOVE_ISAPI_CGI_PERMISSION,
            VALIDATE_ALIAS_NAME,
            APPLY_SERVER_COMMAND,
            SET_PERMISSSIONS,
            ENABLE_32BIT_APPLICATION,
            CREATE_APPLICATION_POOL,
            CREATE_APPLICATION,
            SET_APPLICATION_POOL_FRAMEWORK_VERSION,
            REMOVE_APPLICATION,
            REMOVE_APPLICATION_POOL
        };

        /// <summary>
        /// Stays null until DoAction reaches its switch, so an error raised by the WebManager
        /// constructor is printed without a command prefix, because writing a null string prints
        /// nothing.
        /// </summary>
        private string operationString;
        private opType operation;
        private string virDirAlias;
        private string virDirPath;
        private string isapiCgiPath;
        private string isapiCgiDesc;
        private bool isapiCgiAllowed;

        /// <summary>
        /// The VD command fills these three fields; it does not use virDirAlias and virDirPath.
        /// </summary>
        private string AliasName;
        private string VirtualDirectoryPath;
        private string TempdirectoryPath;

        private Int32 ServerCommand;
        /// <summary>
        /// Default used when CD gets no fourth argument; in BuildAccessPolicyStr 1 yields "Read".
        /// Flags combine, so 513 yields "Read, Script".
        /// </summary>
        private Int32 permissions = 1;

        private string applicationPoolName;
        private string frameworkVersion;
        private bool enable32BitApplications;
        private string applicationName;
        private string websiteName;
        /// <summary>
        /// Physical path for the CA command, kept separate from virDirPath, which CD uses.
        /// </summary>
        private string path;
        
        /// <summary>
        /// Main routie
        /// </summary>
        /// <param name="args"></param>
        static int Main(string[] args)
        {
            CrtVDir_IIS7 program = new CrtVDir_IIS7();

            try
            {
                // The length check has to come first, because ParseParms reads args[0] without
                // checking. An unknown keyword or a wrong argument count also ends here, with the
                // banner and exit code 0 rather than an error.
                if (args.Length == 0 || !program.ParseParms(args))
                {
                    program.ShowBanner();
                    return 0;
                }

                // Do action
                        
                program.DoAction();
                // The prefix, for example "RD: DeleteVirtualRoot: ", comes before the status text
                // on the same line.
                Console.Write(program.operationString);                
                Console.WriteLine("Success: Virtual directory does not exists.");   
            }
            catch (InvalidAliasNameException ex)
            {
                // Each handler prints the same prefix and message and differs only in the exit
                // code it returns.
                Console.Write(program.operationString);
                Console.Write("Error: ");
                Console.WriteLine(ex.Message);
                return ERROR_INVALID_ALIASNAME;
            }
            catch (AliasExistWithDifferentName ex)
            {
                Console.Write(program.operationString);
                Console.Write("Error: ");
                Console.WriteLine(ex.Message);
                return ERROR_ALIAS_EXIST_DIFF_NAME;
            }
            catch (AliasExistWithSameName ex)
            {
                Console.Write(program.operationString);
                Console.Write("Error: ");
                Console.WriteLine(ex.Message);
                return ERROR_ALIAS_EXIST_SAME_NAME;
            }            
            catch (ApplicationException ex)
            {
                Console.Write(program.operationString);
                Console.Write("Error: ");
                Console.WriteLine(ex.Message);
                return 1;
            }
            catch (Exception ex)
            {
                Console.Write(program.operationString);
                Console.Write("Error: ");
                Console.WriteLine(ex.Message);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Routine to do targetted operation based on user inputs
        /// </summary>
        private void DoAction()
        {
            // The constructor opens the server configuration and applicationHost config, and it
            // throws ApplicationException if either is null, before any operationString is set.
            WebManager webManager = new WebManager();
            int res = 0;
            // There is no default case; Main calls DoAction only after ParseParms returns true,
            // which always sets operation to one of these values.
            switch (operation)
            {   
                case opType.CREATE_VIR_DIR:
                    operationString = "CD: CreateVitualRoot: ";
                    // CreateVirtualRoot adds a leading "/" when missing, then adds the directory
                    // to the Default Web Site root application or updates its physical path if the
                    // alias already exists. It sets the handler access policy from permissions and
                    // commits; a null alias does nothing.
                    webManager.CreateVirtualRoot(virDirAlias, virDirPath, permissions);
                    break;
                case opType.DELETE_VIR_DIR:
                    operationString = "RD: DeleteVirtualRoot: ";
                    // Removes the directory if it is found, clears its location path in
                    // applicationHost config and commits, even when the alias did not exist.
                    webManager.DeleteVirtualRoot(virDirAlias);
                    break;
                case opType.ADD_ISAPI_CGI_PERMISSION:
                    operationString = "CRISAPICGI: CreateIsapiCGIRestrictions: ";
                    // Adds an "add" element for the path, or updates the existing element, then
                    // writes the description and allowed flag.
                    webManager.CreateIsapiCGIRestrictions(isapiCgiPath, isapiCgiDesc,isapiCgiAllowed);
                    break;
                case opType.REMOVE_ISAPI_CGI_PERMISSION:
                    operationString = "RMISAPICGI: DeleteIsapiCGIRestrictions: ";
                    webManager.DeleteIsapiCGIRestrictions(isapiCgiPath);
                    break;
                case opType.VALIDATE_ALIAS_NAME:
                    operationString = "VD: ValidateVirtualDirectory: ";
                    try
                    {
                        // Returns -999 if the alias contains a reserved character such as "/", "?"
                        // or "*". If the alias exists with another physical path (compared
                        // case-insensitively), it appends "alias -> path*" to the target file and
                        // returns -888. If the path matches, it creates or opens the file and
                        // returns -777. Otherwise it returns 0.
                        res = webManager.ValidateAliasName(AliasName, VirtualDirectoryPath, TempdirectoryPath);
                        // A zero result throws nothing, so Main reports success with exit code 0.
                        if (res == ERROR_INVALID_ALIASNAME)
                        {
                            throw new InvalidAliasNameException("Invalid virtual directory name.");
                        }
                        else if (res == ERROR_ALIAS_EXIST_DIFF_NAME)
                        {
                            throw new AliasExistWithDifferentName("Virtual directory already exists and refers to different physical path.");
                        }
                        else if (res == ERROR_ALIAS_EXIST_SAME_NAME)
                        {
                            throw new AliasExistWithSameName("Virtual directory already exists and refers to same physical path.");
                        }
                    }
                    catch (InvalidAliasNameException ie)
                    {
                        throw ie;
                    }
                    catch (AliasExistWithDifferentName ie)
                    {
                        throw ie;
                    }
                        
                    break;
                case opType.APPLY_SERVER_COMMAND:
                    operationString = "SC: ServerCommand: ";
                    // Looks for the site with Id 1; a command of 1 starts it, 2 stops it, and any
                    // other number changes nothing, although changes are still committed.
                    webManager.ApplyServerCommand(ServerCommand);
                    break;
                case opType.SET_PERMISSSIONS:
                    operationString = "SP: SetPermissions: ";
                    // Only the handler access policy is set; the directory is not looked up first,
                    // so a missing alias is not reported.
                    webManager.SetPermissions(virDirAlias, permissions);
                    break;
                case opType.ENABLE_32BIT_APPLICATION:
                    operationString = "EF: Set32BitApplicationsSupport: ";
                    // If no pool has that exact name (case-sensitive), nothing is changed and no
                    // exception is raised, so the run still ends with exit code 0.
                    webManager.SetApplicationPool32BitSupport(applicationPoolName, enable32BitApplications);
                    break;
                case opType.CREATE_APPLICATION_POOL:
                    operationString = "CP: Create Application Pool: ";
                    // An existing pool with that name is reused rather than duplicated. A null
                    // framework version or "None" sets an empty managed runtime version.
                    webManager.CreateApplicationPool(applicationPoolName, frameworkVersion, enable32BitApplications);
                    break;
                case opType.CREATE_APPLICATION:
                    operationString = "CA: Create Application: ";
                    // The application is added as "/" + name under the Default Web Site; a null
                    // pool name leaves the pool the server assigns.
                    webManager.CreateApplication(applicationName, path, applicationPoolName);
                    break;
                case opType.SET_APPLICATION_POOL_FRAMEWORK_VERSION:
                    operationString = "SF: Set Application pool framework Version: ";
                    webManager.SetApplicationPoolFrameworkVersion(applicationPoolName, frameworkVersion);
                    break;

                case opType.REMOVE_APPLICATION:
                    operationString = "RA: Remove Application: ";
                    // A null websiteName, from RA with two arguments, falls back to the Default
                    // Web Site inside RemoveApplication.
                    webManager.RemoveApplication(applicationName, websiteName);
                    break;

                case opType.REMOVE_APPLICATION_POOL:
                    operationString = "RP: Remove Application Pool: ";
                    webManager.RemoveApplicationPool(applicationPoolName);
                    break;

            }
        }

        /// <summary>
        /// Parses the parametes and sets the permissions
        /// </summary>
        /// <param name="args"></param>
        /// <returns>True - Parsed successfully, 
        /// False - Input is incomplete or there is a parse error.</returns>
        private bool ParseParms(string[] args)
        {
            // Matching on args[0] is case-sensitive, so "cd" is rejected. A wrong count returns
            // false, but a value that fails to parse throws, and Main then reports exit code 1.
            bool parseSuccessful = false;
            int count = args.Length;
            if (args[0].Equals("CD"))
            {
                operation = opType.CREATE_VIR_DIR;

                // For example, "CD C:\web app 5" gives path C:\web, alias app and permissions 5,
                // which means Read and Execute.
                if (count == 3 || count == 4) //permission is optional
                {
                    if (count == 4)
                    {
                        // A non-numeric value throws FormatException, which Main reports with exit
                        // code 1.
                        permissions = Int32.Parse(args[3]);
                    }
                    // The path comes before the alias in the argument order, as the banner shows.
                    virDirAlias = args[2];
                    virDirPath = args[1];
                    parseSuccessful = true; ;
                }
            }
            else if (args[0].Equals("RD"))
            {
                operation = opType.DELETE_VIR_DIR;
                if (count == 2)
                {
                    virDirAlias = args[1];
                    parseSuccessful = true;
                }
            }
            else if (args[0].Equals("CRISAPICGI"))
            {
                operation = opType.ADD_ISAPI_CGI_PERMISSION;
                if (count == 3 || count == 4) //isapiCgiAllowed is optional
                {
                    if (count == 4)
                    {
                        // bool.Parse accepts "true" or "false" in any letter case and throws
                        // FormatException for anything else; without a fourth argument the field
                        // stays false.
                        isapiCgiAllowed = bool.Parse(args[3]);
                    }
                    isapiCgiDesc = args[2];
                    isapiCgiPath = args[1];
                    parseSuccessful = true; ;
                }
            }
            else if (args[0].Equals("RMISAPICGI"))
            {
                operation = opType.REMOVE_ISAPI_CGI_PERMISSION;
                if (count == 2)
                {
                    isapiCgiPath = args[1];
                    parseSuccessful = true;
                }
            }
            else if (args[0].Equals("VD"))
            {
                operation = opType.VALIDATE_ALIAS_NAME;
                if (count == 4)
                {
                    // Here the alias comes first and the path second, the reverse of CD; the third
                    // value names the file that ValidateAliasName writes to.
                    AliasName = args[1];
                    VirtualDirectoryPath = args[2];
                    TempdirectoryPath = args[3];

                    parseSuccessful = true;
                }
            }
            else if (args[0].Equals("SC"))
            {
                operation = opType.APPLY_SERVER_COMMAND;

                if (count == 2) 
                {
                    // A non-numeric or out-of-range value throws here and ends the run with exit
                    // code 1.
                    ServerCommand = Int32.Parse(args[1]);
                    parseSuccessful = true;
                }
                
            }
            else if (args[0].Equals("SP"))
            {
                operation = opType.SET_PERMISSSIONS;
                if (count == 3)
                {
                    virDirAlias = args[1];
                    permissions = Int32.Parse(args[2]);
                    parseSuccessful = true;
                }
            }
            else if (args[0].Equals("EF"))
            {
                operation = opType.ENABLE_32BIT_APPLICATION;
                if (count == 3)
                {
                    applicationPoolName = args[1].ToString();
                    // Unlike bool.Parse in CRISAPICGI, only the exact lowercase "true" enables the
                    // flag; "True" or any other text gives false without an error.
                    enable32BitApplications = args[2].Equals("true" );
                    parseSuccessful = true;
                }
            }
            else if (args[0].Equals("CP"))
            {
                operation = opType.CREATE_APPLICATION_POOL;
                if (count == 2 || count == 3 || count == 4)
                {
                    applicationPoolName = args[1].ToString();
                    // With only two arguments, frameworkVersion stays null, which
                    // CreateApplicationPool turns into an empty runtime version, meaning no
                    // managed code.
                    if (count >= 3) frameworkVersion = args[2].ToString();
                    if (count == 4 )  enable32BitApplications = args[3].Equals("true");
                    parseSuccessful = true;
                }
            }

            else if (args[0].Equals("CA"))
            {
                operation = opType.CREATE_APPLICATION;
                if (count == 3 || count == 4)
                {
                    applicationName = args[1].ToString();
                    path = args[2].ToString();
                    // Without a fourth argument, applicationPoolName stays null and
                    // CreateApplication does not set a pool.
                    if (count == 4) applicationPoolName = args[3].ToString();

                    parseSuccessful = true;
                }
            }

            else if (args[0].Equals("SF"))
            {
                operation = opType.SET_APPLICATION_POOL_FRAMEWORK_VERSION;
                if (count == 3)
                {
                    applicationPoolName = args[1].ToString();
                    frameworkVersion = args[2].ToString();
                    parseSuccessful = true;
                }
            }

            else if (args[0].Equals("RA"))
            {
                operation = opType.REMOVE_APPLICATION;
                if (count == 2 || count == 3)
                {
                    applicationName = args[1].ToString();
                    // Without a third argument, websiteName stays null and RemoveApplication uses
                    // the Default Web Site.
                    if (count == 3) websiteName = args[2].ToString();
                    parseSuccessful = true;
                }
            }

            else if (args[0].Equals("RP"))
            {
                operation = opType.REMOVE_APPLICATION_POOL;
                if (count == 2)
                {
                    applicationPoolName = args[1].ToString();
                    parseSuccessful = true;
                }
            }

            // Stays false for unknown keywords, because none of the branches ran.
            return parseSuccessful;
        }

        /// <summary>
        /// Optional arguments are shown in angle brackets, but some required ones are too, so the
        /// counts checked in ParseParms are the real rule.
        /// </summary>
        private void ShowBanner()
        {
            Console.WriteLine("CrtVDir_IIS7.exe CD <path> <alias> [<permissions>]");
            Console.WriteLine("CrtVDir_IIS7.exe RD <alias>");
            Console.WriteLine("CrtVDir_IIS7.exe CRISAPICGI <isapiCgiPath> <isapiCgiDesc> [<isapiCgiAllowed>]");
            Console.WriteLine("CrtVDir_IIS7.exe RMISAPICGI <isapiCgiPath>");
            Console.WriteLine("CrtVDir_IIS7.exe VD <alias> <path> <targetfile>");
            Console.WriteLine("CrtVDir_IIS7.exe SC <command id>");
            Console.WriteLine("CrtVDir_IIS7.exe SP <alias> <permissions>");
            Console.WriteLine("CrtVDir_IIS7.exe EF applicationPoolName enable32BitApplications");
            Console.WriteLine("CrtVDir_IIS7.exe CP applicationPoolName <frameworkVersion> <enable32BitApplications>");
            Console.WriteLine("CrtVDir_IIS7.exe CA applicationName path <applicationPoolName>");
            Console.WriteLine("CrtVDir_IIS7.exe SF applicationPoolName frameworkVersion");
            Console.WriteLine("CrtVDir_IIS7.exe RA applicationName <websiteName>");
            Console.WriteLine("CrtVDir_IIS7.exe RP applicationPoolName");
            Console.WriteLine("");
            Console.WriteLine("path - physical path to which Virtual Directory will refer to");
            Console.WriteLine("alias - name for the virtual directory");
            // These values match the bits BuildAccessPolicyStr tests: 1, 4 and 512; other bits are
            // ignored.
            Console.WriteLine("permissions (default value is 1) - add desired constants below together");
            Console.WriteLine("\t1 = Read Access");
            Console.WriteLine("\t4 = Execute Access (including Script)");
            Console.WriteLine("\t512 = Script Access");
            Console.WriteLine("");
            Console.WriteLine("isapiCgiPath - physical path to isapi/cgi extention");
            Console.WriteLine("isapiCgiDesc - description for the isapi/cgi extention");
            Console.WriteLine("isapiCgiAllowed (default value is false) - true for Execute right");
            Console.WriteLine("targetfile - name of file which will save names for virtual directory and physical path where they refer");
            Console.WriteLine("command id - add desired constants below");
            Console.WriteLine("\t1 = Server Start");
            Console.WriteLine("\t2 = Server Stop");
            // "None" or a missing version both end up as an empty managed runtime version on the
            // pool.
            Console.WriteLine("frameworkVersion - valid values: \"v2.0, v4.0, None\" None for No Managed code option");
            Console.WriteLine("");
            
        }
    }
}
