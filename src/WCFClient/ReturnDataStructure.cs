/*
 * Holds a server call's result: an integer status, a message, a DataSet of rows, and a list of
 * named output parameters. The form code treats ReturnInt 0 as success and reads ReturnDataSet;
 * any other value is an error, and ReturnString carries the message to show.
 */
using System.Collections.Generic;
using System.Data;

namespace ELVIVEX.SmartDevice.WCFClient
{
    public class ReturnDataStructure
    {
        private int mReturnInt;
        private string mReturnString;
        private DataSet mReturnDataSet;
        private List<OutputParameterValue> mOutputParamList;

        public int ReturnInt
        {
            get { return mReturnInt; }
            set { mReturnInt = value; }
        }

        public string ReturnString
        {
            get { return mReturnString; }
            set { mReturnString = value; }
        }

        public DataSet ReturnDataSet
        {
            get { return mReturnDataSet; }
            set { mReturnDataSet = value; }
        }

        public List<OutputParameterValue> OutputParamList
        {
            get { return mOutputParamList; }
            set { mOutputParamList = value; }
        }
    }

    /// <summary>
    /// A single output parameter, stored as a name and an untyped value that callers must cast
    /// themselves.
    /// </summary>
    public class OutputParameterValue
    {
        private string mParamName;
        private object mParamValue;

        public string ParamName
        {
            get { return mParamName; }
            set { mParamName = value; }
        }

        public object ParamValue
        {
            get { return mParamValue; }
            set { mParamValue = value; }
        }
    }
}
