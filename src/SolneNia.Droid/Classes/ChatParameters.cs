/*
 * Groups a chat's question, answer and both users so they can be passed around as one object.
 */
using Android.Runtime;
using SolneNia.Droid.Classes; 

namespace SolneNia.Droid.Classes
{
    public class ChatParameters
    {

        public DataObject.QuestionItem Question { get; set; }
        public DataObject.AnswerItem Answer { get; set; }
        public DataObject.UserItem FromUser { get; set; }
        public DataObject.UserItem ToUser { get; set; }
        
    }
}
