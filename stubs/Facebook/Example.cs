// Stand-in for the Facebook SDK for Unity (Facebook.Unity.Example): the example scene's menu base classes, drawn with GUI.
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class Constants
    {
        // A plain setting: the host says whether this is a phone.
        public static bool IsMobile { get; set; }
    }

    public static class LogView
    {
        public static readonly List<string> Lines = new List<string>();

        public static void AddLog(string log)
        {
            Lines.Add(log);
            Debug.Log(log);
        }
    }

    // Lays out its controls top to bottom in fixed-size rows, starting again at the top on each OnGUI pass.
    public class ConsoleBase : MonoBehaviour
    {
        protected const float Margin = 5;
        protected const float RowWidth = 300;
        protected const float RowHeight = 40;

        private int row;

        protected string Status { get; set; }

        protected virtual void OnGUI()
        {
            this.row = 0;
        }

        protected Rect NextRow()
        {
            Rect rect = new Rect(Margin, Margin + this.row * (RowHeight + Margin), RowWidth, RowHeight);
            this.row++;
            return rect;
        }

        protected bool Button(string label)
        {
            return GUI.Button(this.NextRow(), label);
        }
    }

    public abstract class MenuBase : ConsoleBase
    {
        protected abstract void GetGui();

        protected override void OnGUI()
        {
            base.OnGUI();
            this.GetGui();
            if (!string.IsNullOrEmpty(this.Status))
            {
                GUI.Box(this.NextRow(), this.Status);
            }
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                this.Status = "Null Response";
                LogView.AddLog(this.Status);
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                this.Status = "Error - Check log for details";
                LogView.AddLog("Error Response:\n" + result.Error);
            }
            else if (result.Cancelled)
            {
                this.Status = "Cancelled - Check log for details";
                LogView.AddLog("Cancelled Response:\n" + result.RawResult);
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                this.Status = "Success - Check log for details";
                LogView.AddLog("Success Response:\n" + result.RawResult);
            }
            else
            {
                this.Status = "Empty Response";
                LogView.AddLog(this.Status);
            }
        }
    }
}
