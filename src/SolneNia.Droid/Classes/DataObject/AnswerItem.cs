/*
 * Data object for one answer to a question, exchanged with the mobile service. It carries the
 * related user and question both as objects and as id strings, plus a rating and a comment.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Android.Content;
using Android.Net;
using Microsoft.WindowsAzure.MobileServices;

namespace SolneNia.Droid.Classes.DataObject
{
    public class AnswerItem 
    {
        public string id { get; set; }

        public string Content { get; set; }

        public UserItem By { get; set; }

        public string ById { get; set; }

        public QuestionItem ForQuestion { get; set; }

        public string ForQuestionId { get; set; }

        public double Rating { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// Marked as the service's system creation time, so its value comes from the service rather
        /// than the app.
        /// </summary>
        [CreatedAt]
        public DateTime CreatedAt
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on each read from CreatedAt through RelativeTimeConverter; it has no setter.
        /// </summary>
        public string CreatedAtRel
        {
            get
            {
                return SolneNia.Droid.Activities.Helpers.RelativeTimeConverter.Convert(CreatedAt);
            }

        }
    }
}
