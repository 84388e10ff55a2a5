using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Maps Uris of online documents to offline files that are shipped with this application.
/// </summary>
public sealed class LocalSchemaResolver : XmlUrlResolver
{
    /// <summary>
    /// Private
    /// </summary>
    private string _filepath;

    /// <summary>
    /// Maps absolute Uris to file names relative to the base folder.
    /// </summary>
    public Dictionary<string, string> EntityFileMap = new Dictionary<string, string>();

    public LocalSchemaResolver(string filepath)
    {
        SetBaseFolder(filepath);
    }

    /// <summary>
    /// Get the path to the offline files.
    /// </summary>
    /// <returns>The path.</returns>
    public string GetBaseFolder()
    {
        return _filepath;
    }

    /// <summary>
    /// Set the path to the offline files.
    /// </summary>
    /// <param name="filepath">The path to the offline files.</param>
    public void SetBaseFolder(string filepath)
    {
        _filepath = filepath;
    }

    /// <summary>
    /// Returns a stream to the local file when the Uri is mapped and the file exists,
    /// otherwise falls back to the base class.
    /// </summary>
    /// <param name="relativeUri">The Uri of the requested entity.</param>
    /// <param name="role">The role.</param>
    /// <param name="ofObjectToReturn">The type of object to return.</param>
    /// <returns>A stream with the entity.</returns>
    public override object GetEntity(Uri relativeUri, string role, Type ofObjectToReturn)
    {
        if (
            EntityFileMap.ContainsKey(relativeUri.AbsoluteUri)
                &&
            File.Exists(this.GetBaseFolder() + "/" + EntityFileMap[relativeUri.AbsoluteUri]) //File exists on the local file system. 
            )
        {
            // Return stream to the locally stored file
            return new FileStream(this.GetBaseFolder() + "/" + EntityFileMap[relativeUri.AbsoluteUri], FileMode.Open, FileAccess.Read,
                                  FileShare.Read, 1);

        }
        return base.GetEntity(relativeUri, role, ofObjectToReturn);
    }
}
