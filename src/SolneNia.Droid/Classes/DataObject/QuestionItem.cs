/*
 * Data object for one question posted at a location, exchanged with the mobile service. It holds
 * answer counts and creation and update times set by the service. Its display colour is assigned
 * lazily from CustomDeclaration.GetRandomHexColorString.
 */
using System;
using System.Text;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SolneNia.Droid.Classes;
using Android.Graphics;

namespace SolneNia.Droid.Classes.DataObject
{
    public class QuestionItem 
    {
        public string id { get; set; }

        public string Content { get; set; }

        public bool IsAnswered { get; set; }

        public int NumberOfAnswers { get; set; }
        
        public UserItem By { get; set; }

        public string ById { get; set; }

        public string AtLocation { get; set; }

        public DateTime Date { get; set; }

         private string m_selectedHexString;

        /// <summary>
        /// A read that finds no value, or only whitespace, picks a random colour and keeps it, so
        /// later reads on the same instance return the same string. A value set explicitly is kept
        /// unless it is blank.
        /// </summary>
        public string SelectedHexString
        {
            get
            {
                if(string.IsNullOrWhiteSpace(m_selectedHexString))
                {
                    m_selectedHexString = CustomDeclaration.GetRandomHexColorString();
                }
                return m_selectedHexString;
            }
            set
            {
                m_selectedHexString = value;
            }
        }

        [CreatedAt]
        public DateTime CreatedAt
        {
            get;
            set;
        }

        [UpdatedAt]
        public DateTime UpdatedAt
        {
            get;
            set;
        }

        /// <summary>
        /// Recomputed from CreatedAt on every read; it has no setter.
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
