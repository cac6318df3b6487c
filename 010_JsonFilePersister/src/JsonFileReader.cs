/*
 * Loads JSON into model objects. Read turns a device file into a GenericDevice or WithShaftDevice,
 * ReadReceived turns a file into a Response, and ReadVariableInfo parses JSON text already in
 * memory into a VariableInfoList. All three parse through Helper.DeserializeJsonString and cast
 * the result with as. Each catches every exception, prints its message to the console and returns
 * null, so callers must check for null rather than catch.
 */
using System;
using System.IO;
using JsonFilePersister.Model;
using JsonFilePersister.Utility;

namespace JsonFilePersister
{
    public static class JsonFileReader
    {
        public static JsonFilePersister.Model.Device Read(string filePath)
        {
            JsonFilePersister.Model.Device device = null;
            try
            {
                using (TextReader tr = new StreamReader(filePath))
                {
                    string json = tr.ReadToEnd();
                    // This first pass only reads the Type key through the base Device, and the
                    // same text is then parsed again as the concrete type.
                    Device temp = Helper.DeserializeJsonString<Device>(json) as Device;
                    if (temp != null)
                    {
                        // Any Type other than "Generic" or "Shaft", including null, leaves device
                        // null.
                        switch (temp.Type)
                        {
                            case "Generic":
                                device = Helper.DeserializeJsonString<GenericDevice>(json) as Device;
                                break;
                            case "Shaft":
                                device = Helper.DeserializeJsonString<WithShaftDevice>(json) as Device;
                                break;
                            default: break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return device;
        }

        public static JsonFilePersister.Model.Response ReadReceived(string filePath)
        {

            JsonFilePersister.Model.Response response = null;
            try
            {
                using (TextReader tr = new StreamReader(filePath))
                {
                    string json = tr.ReadToEnd();
                    // Line breaks, including any inside string values, become spaces before
                    // parsing, while whitespace between tokens has no effect on the result.
                    json = json.Replace('\n', ' ');
                    json = json.Replace('\r', ' ');
                    response = Helper.DeserializeJsonString<Response>(json) as Response;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return response;
        }

        /// <summary>
        /// This takes JSON text, not a path, so no file is read here.
        /// </summary>
        public static JsonFilePersister.Model.VariableInfoList ReadVariableInfo(string jsonString)
        {
            JsonFilePersister.Model.VariableInfoList variableInfoList = null;

            try
            {
                variableInfoList = Helper.DeserializeJsonString<VariableInfoList>(jsonString) as VariableInfoList;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            
            return variableInfoList;
        }
    }
}
