/*
 * Data record for a chat's header, linking it to one question and one answer by both object and
 * id.
 */
using Newtonsoft.Json;

using Microsoft.WindowsAzure.MobileServices;

namespace SolneNia.Droid.Classes.DataObject
{
    public class ChatHeaderItem
    {
        public string Id { get; set; }

        public QuestionItem Question { get; set; }

        public string QuestionId { get; set; }

        public AnswerItem Answer { get; set; }

        public string AnswerId { get; set; }


    }

}
