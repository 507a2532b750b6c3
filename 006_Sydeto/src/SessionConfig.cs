/*
 * Holds integer settings plus a host string for a session. The full constructor fills every field
 * and works out Height from Width. The empty constructor leaves every int at 0 and Host null. No
 * setter checks its value, and Height is not recalculated when Width changes later.
 */
using System;

public class SessionConfig
{
    private int width;

    private int height;

    private int depth;

    private int offset;

    private int limit;

    private int retries;

    private int timeout;

    private int port;

    private string host;

    [NonSerialized]
    internal string tag;

    public SessionConfig(int width, int depth, int offset, int retries, int timeout, int port, string host)
    {
        Width = width;
        // Height is Width minus 32, or -1 when Width is under 32, so a width of 40 gives 8, 32
        // gives 0 and 31 gives -1.
        if (width < 32)
        {
            Height = -1;
        }
        else
        {
            Height = width - 32;
        }
        Depth = depth;
        Offset = offset;
        Retries = retries;
        Timeout = timeout;
        Port = port;
        Host = host;
        // Limit is not a parameter, so this constructor always starts it at 0.
        Limit = 0;
    }

    public SessionConfig()
    {
    }

    public int Width
    {
        get { return width; }
        set { width = value; }
    }

    public int Height
    {
        get { return height; }
        set { height = value; }
    }

    public int Depth
    {
        get { return depth; }
        set { depth = value; }
    }

    public int Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    public int Limit
    {
        get { return limit; }
        set { limit = value; }
    }

    public int Retries
    {
        get { return retries; }
        set { retries = value; }
    }

    public int Timeout
    {
        get { return timeout; }
        set { timeout = value; }
    }

    public int Port
    {
        get { return port; }
        set { port = value; }
    }

    public string Host
    {
        get { return host; }
        set { host = value; }
    }
}
