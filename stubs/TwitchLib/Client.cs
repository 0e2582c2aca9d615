// Stand-in for TwitchLib's Unity client (TwitchLib.Unity.Client): plain stand-in. It connects at once
// (or raises OnConnectionError while the stand-in-only ServerReachable is false), joins and leaves
// channels, and Deliver (stand-in only) plays the chat server: it hands an IRC chat line to every
// connected client that joined the line's channel, parsed into a ChatMessage.
using System;
using System.Collections.Generic;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using UnityEngine;

namespace TwitchLib.Unity
{
    public class Client
    {
        /// <summary>Stand-in only: while false, Connect fails as with no route to the chat server.</summary>
        public static bool ServerReachable = true;

        static readonly List<Client> connected = new List<Client>();

        static Client()
        {
            Engine.Resetting += () =>
            {
                connected.Clear();
                ServerReachable = true;
                TwitchLib.Client.Models.EmoteSet.Emote.ImageUrlFormat = TwitchLib.Client.Models.EmoteSet.Emote.DefaultImageUrlFormat;
            };
        }

        ConnectionCredentials credentials;
        readonly List<JoinedChannel> joinedChannels = new List<JoinedChannel>();

        public bool IsConnected { get; private set; }
        public IReadOnlyList<JoinedChannel> JoinedChannels => joinedChannels;

        public event EventHandler<OnConnectedArgs> OnConnected;
        public event EventHandler<OnConnectionErrorArgs> OnConnectionError;
        public event EventHandler<OnMessageReceivedArgs> OnMessageReceived;

        public void Initialize(ConnectionCredentials credentials) => this.credentials = credentials;

        public void Connect()
        {
            if (credentials == null)
                throw new InvalidOperationException("Initialize the client with its credentials before connecting.");
            if (!ServerReachable)
            {
                OnConnectionError?.Invoke(this, new OnConnectionErrorArgs { BotUsername = credentials.TwitchUsername, Error = new ErrorEvent { Message = "Unable to connect to the chat server." } });
                return;
            }
            IsConnected = true;
            connected.Add(this);
            OnConnected?.Invoke(this, new OnConnectedArgs { BotUsername = credentials.TwitchUsername });
        }

        public void JoinChannel(string channel)
        {
            if (!IsConnected)
                throw new InvalidOperationException("The client is not connected.");
            joinedChannels.Add(new JoinedChannel(channel.ToLower()));
        }

        public void LeaveChannel(string channel)
        {
            joinedChannels.RemoveAll(joined => joined.Channel == channel.ToLower());
        }

        /// <summary>
        /// Stand-in only: the chat server sends a line such as
        /// "@badges=subscriber/1;bits=100;color=#FF0000;emotes=25:0-4;mod=0;subscriber=1 :viewer!viewer@viewer.tmi.twitch.tv PRIVMSG #channel :Kappa hi"
        /// to the clients that joined its channel.
        /// </summary>
        public static void Deliver(string ircLine)
        {
            var message = ChatMessage.Parse(ircLine);
            foreach (var client in connected.ToArray())
            {
                if (client.joinedChannels.Exists(joined => joined.Channel == message.Channel))
                    client.OnMessageReceived?.Invoke(client, new OnMessageReceivedArgs { ChatMessage = message });
            }
        }
    }
}
