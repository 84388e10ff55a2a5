/*
 * Holds two StringBuilder buffers, one for error text and one for warning text, each starting
 * empty.
 */
using System.Text;
using System.Data.OleDb;


public sealed class MessageBuffers
{
    /// <summary>
    /// Public
    /// </summary>
    public StringBuilder ErrorMessages = new StringBuilder();

    /// <summary>
    /// Public
    /// </summary>
    public StringBuilder WarningMessages = new StringBuilder();

    public MessageBuffers()
    {

    }
}
