/*
 * Plain holder for one chat message, linking question and answer ids with sender and receiver ids.
 */
using System;

namespace SolneNia.Droid.Classes
{
    public class ChatMessage
    {
        public String QuestionId { get; set; }

        public String AnswerId { get; set; }

        public String MessageContent { get; set; }

        public String FromUserId { get; set; }

        public String ToUserId { get; set; }
    }
}
