using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Windows.Storage;
using Windows.Storage.Streams;

namespace AED_WN_CSharp
{
    /// <summary>
    /// This static class is used to save and load data to and from Windows Store apps' file system.
    /// </summary>
    public static class Win8StorageHelper
    {
        /// <summary>
        /// The default folder where the data will be saved to and loaded from.
        /// </summary>
        public static StorageFolder defaultFolder = ApplicationData.Current.RoamingFolder;

        /// <summary>
        /// Save data to a file.
        /// </summary>
        /// <param name="path">Path to save the file to. If it exists, file will be overriden.</param>
        /// <param name="data">Data to save.</param>
        /// <returns>Whether the operation is successful.</returns>
        public static async Task<bool> SaveData(string path, object data)
        {
            return await SaveData(path, defaultFolder, data);
        }
        
        /// <summary>
        /// Save data to a file under a certain folder.
        /// </summary>
        /// <param name="path">Path to save the file to. If it exists, file will be overriden.</param>
        /// <param name="folder">Folder to save the file under.</param>
        /// <param name="data">Data to save.</param>
        /// <returns>Whether the operation is successful.</returns>
        public static async Task<bool> SaveData(string path, StorageFolder folder, object data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                XmlSerializer ser = new XmlSerializer(data.GetType());
                ser.Serialize(ms, data);
                if (ms.Length > 0)
                {
                    StorageFile file = await folder.CreateFileAsync(path, CreationCollisionOption.ReplaceExisting);
                    using (Stream stream = await file.OpenStreamForWriteAsync())
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        await ms.CopyToAsync(stream);
                        await stream.FlushAsync();
                    }
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Load data from a file.
        /// </summary>
        /// <param name="path">Path of the file to load from.</param>
        /// <param name="type">Get this by using typeof(type)</param>
        /// <returns>The data loaded from the file. Null if the file doesn't exist.</returns>
        public static async Task<object> LoadData(string path, Type type)
        {
            return await LoadData(path, defaultFolder, type);
        }

        /// <summary>
        /// Load data from a file under a certain folder.
        /// </summary>
        /// <param name="path">Path of the file to load from.</param>
        /// <param name="folder">The folder where the file is presented.</param>
        /// <param name="type">Get this by using typeof(type)</param>
        /// <returns>The data loaded from the file. Null if the file doesn't exist.</returns>
        public static async Task<object> LoadData(string path, StorageFolder folder, Type type)
        {
            try
            {
                StorageFile file = await folder.GetFileAsync(path);

                using (IInputStream inStream = await file.OpenSequentialReadAsync())
                {
                    XmlSerializer ser = new XmlSerializer(type);
                    return ser.Deserialize(inStream.AsStreamForRead());
                }
            }
            catch
            {
                return null;
            }
        }

        #region Delete Async
        public static async Task DeleteFile(StorageFolder folder, string filename)
        {
            var file = await folder.GetFileAsync(filename);
            await file.DeleteAsync();
        }

        /// <summary>
        /// Delete a file without raising exception.
        /// </summary>
        public static async void SafeDeleteFile(StorageFolder folder, string filename)
        {
            try
            {
                var file = await folder.GetFileAsync(filename);
                await file.DeleteAsync();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
