/*
 * Menu with one button that logs a standard achievement-unlocked app event through the Facebook
 * SDK, with a description parameter.
 */
namespace Facebook.Unity.Example
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        public AppEvents()
            : base()
        {
        }

        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                string eventName = "fb_mobile_achievement_unlocked";
                // With no value to sum, the event is logged without a numeric amount.
                float? valueToSum = null;
                Dictionary<string, object> parameters = new Dictionary<string, object>()
                {
                    { "fb_description", "Clicked 'Log AppEvent' button" }
                };

                FB.LogAppEvent(eventName, valueToSum, parameters);
                // Points the user to the analytics page for this app id.
                LogView.AddLog("You may see results showing up at " + String.Format("https://www.facebook.com/analytics/{0}", FB.AppId));
            }
        }
    }
}
