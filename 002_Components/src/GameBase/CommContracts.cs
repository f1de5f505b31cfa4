using System;
using System.Collections.Generic;

namespace GameBase
{
    /// <summary>A message from the server that fills itself from the message's fields.</summary>
    public interface IResponse
    {
        void Parse(List<string> strList, long ticks);
    }

    /// <summary>A message to the server that gives its fields, the header first.</summary>
    public interface IRequest
    {
        List<string> Assemble(long ticks);
    }

    /// <summary>The header of a response type's messages.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class CommHeaderAttribute : Attribute
    {
        public string Header { get; }

        public CommHeaderAttribute(string header)
        {
            Header = header;
        }
    }

    /// <summary>A received message passed on as it came.</summary>
    public class CommMsg
    {
        public List<string> data;
    }

    /// <summary>Marks a type as a message of the event queues, naming its queue and channel.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class EventQueueMessageAttribute : Attribute
    {
        public string Name { get; }
        public string Queue { get; }
        public string Channel { get; set; }

        public EventQueueMessageAttribute()
        {
        }

        public EventQueueMessageAttribute(string name, string queue)
        {
            Name = name;
            Queue = queue;
        }
    }
}
