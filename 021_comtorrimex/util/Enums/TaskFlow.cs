namespace com.torrimex.util
{
    /// <summary>
    /// TaskFlow values as the Studio and the runtime name them; a member spelled two ways by the callers
    /// holds one value under both names. A task's type has the most spellings: online (Online,
    /// TSK_ONLINE, Main), batch, rich client (RichClient, RC, TSK_RICH_CLIENT), browser and web
    /// client (WebOnline, WC, TSK_WEB_CLIENT).
    /// </summary>
    public enum TaskFlow
    {
        RUNTIME_CLIENT = 0,
        SERVER = 1,
        SEVER_ONLY = 2,
        SERVER_PROXY = 3,
        AnySelectionTable = 4,
        WEBSERVICE = 5,
        WebApp = 6,
        TIP = 7,
        Form = 8,
        RichClient = 9,
        Batch = 10,
        Online = 11,
        WebOnline = 12,
        RC = RichClient,
        Browser = 14,
        WC = WebOnline,
        TSK_RICH_CLIENT = RichClient,
        TSK_WEB_CLIENT = WebOnline,
        TSK_ONLINE = Online,
        TSK_BATCH = Batch,
        TSK_BROWSER = Browser,
        taskMain = 21,
        REQUESTER = 22,
        LOCAL = 23,
        INTERACTIVE = 24,
        SUBTASK = 25,
        GUI_REPORT = 26,
        OOP_SERVER = 27,
        RICH_CLIENT = RichClient,
        MAIN_PROGRAM = 28,
        SUB_ONLINE = 29,
        SUB_BATCH = 30,
        Main = Online,
        TASKFLOW_TASK = 32,
        TASKFLOW_REFERENCE = 33,
        TASKFLOW_WEB_SERVICE = 34,
        TASKFLOW_COMPONENT = 35,
    }
}
