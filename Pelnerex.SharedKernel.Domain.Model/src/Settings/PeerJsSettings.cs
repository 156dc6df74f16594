/*
 * Holds peer connection settings, including a list of ICE servers, and AddTwilio appends Twilio
 * TURN relays that carry the given credentials.
 */
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Settings;

public class PeerJsSettings
{
    public string Host { get; set; }
        
    public int Port { get; set; }
        
    public string Path { get; set; }

    public bool Secure { get; set; }
        
    public string Key { get; set; }
        
    public Config Config { get; set; }
        
    public int Debug { get; set; }
        

    public PeerJsSettings()
    {
        Config = new Config();
    }
        
    public void AddTwilio(string twilioUsername, string twilioPassword)
    {
        // Config and IceServers both have public setters and may have been set to null after
        // construction, so these checks recreate them before anything is added.
        if (Config == null)
            Config = new Config();

        if (Config.IceServers == null)
            Config.IceServers = new List<IceServer>();

        // The three relays cover UDP on 3478 and TCP on 3478 and 443. Every call appends all three
        // again, so calling the method twice leaves duplicate entries.
        Config.IceServers.Add(new IceServer() { Url = "turn:global.turn.twilio.com:3478?transport=udp", Username = twilioUsername, Credential= twilioPassword });
        Config.IceServers.Add(new IceServer() { Url = "turn:global.turn.twilio.com:3478?transport=tcp", Username = twilioUsername, Credential= twilioPassword });
        Config.IceServers.Add(new IceServer() { Url = "turn:global.turn.twilio.com:443?transport=tcp", Username = twilioUsername, Credential= twilioPassword });
    }
}

public class Config
{
    public List<IceServer> IceServers { get; set; }

    /// <summary>
    /// Starts with an empty server list, so an unconfigured instance holds no ICE servers rather
    /// than null.
    /// </summary>
    public Config()
    {
        IceServers = new List<IceServer>();
    }
}

public class IceServer
{
    public string Url { get; set; }
    public string Username { get; set; }
    public string Credential { get; set; }
}
