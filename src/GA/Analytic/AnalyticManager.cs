using System.Reflection;
using GameSparks.Api.Requests;
using GameSparks.Core;

namespace GA.Analytic
{
    /// <summary>
    /// Sends the game's analytics events to the backend, for the player it was initialised with.
    /// </summary>
    public class AnalyticManager
    {
        private string playerId;

        public void Init(string playerId)
        {
            this.playerId = playerId;
        }

        /// <summary>
        /// The event type is the request's key; the record's public fields are its data.
        /// </summary>
        public void SendAnalyticMessage(string eventType, object data)
        {
            GSRequestData fields = new GSRequestData().AddString("playerId", playerId);
            foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(data);
                if (value is int || value is long) fields.AddNumber(field.Name, System.Convert.ToInt64(value));
                else if (value is float || value is double) fields.AddNumber(field.Name, System.Convert.ToDouble(value));
                else if (value is bool) fields.AddBoolean(field.Name, (bool)value);
                else if (value != null) fields.AddString(field.Name, value.ToString());
            }
            new AnalyticsRequest().SetKey(eventType).SetData(fields).Send(null);
        }
    }
}
