// Stand-in for the PlayFab SDK's client models (PlayFab.ClientModels): plain data holders of the
// requests and results the game builds and reads.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithAndroidDeviceIDRequest
    {
        public string AndroidDeviceId;
        public bool? CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
    }

    public class ExecuteCloudScriptRequest
    {
        public string FunctionName;
        public object FunctionParameter;
    }

    public class ExecuteCloudScriptResult
    {
        public string FunctionName;
        public object FunctionResult;
        /// <summary>
        /// Logs starts as an empty list in this stub, unlike the PlayFab SDK model, where it stays
        /// null until it is set.
        /// </summary>
        public List<LogStatement> Logs = new List<LogStatement>();
        public ScriptExecutionError Error;
    }

    public class LogStatement
    {
        public string Level;
        public string Message;
    }

    public class ScriptExecutionError
    {
        public string Error;
        public string Message;
        public string StackTrace;

        public string ToJson() => PlayFab.Json.PlayFabSimpleJson.SerializeObject(this);
    }
}
