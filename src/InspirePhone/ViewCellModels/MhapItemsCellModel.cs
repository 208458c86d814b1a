/*
 * Wraps an MhapItems record for display. It adds visibility flags that are true only when the
 * matching text is non-empty, plus fixed layout sizes. PopulateFromMhapItem copies the record.
 * When the record has no Line2Body of its own, it fills the second body line from the first
 * observation whose MhapItemsId equals the record's ID.
 */
using InspireShared.CentaurModels;
using InspireShared.SimsModels;
using System.Collections.Generic;

namespace InspirePhone.ViewCellModels
{
    public class MhapItemsCellModel : MhapItems
    {
        public bool IsPrefixVisible => !string.IsNullOrEmpty(Prefix);
        public bool IsTitleVisible => !string.IsNullOrEmpty(Title);

        public bool IsCancerIconVisible { get; set; }
        public bool IsHeartIconVisible { get; set; }
        public bool IsDueIconVisible { get; set; }

        public bool IsBodyVisible => !string.IsNullOrEmpty(Body);

        public bool IsLine1TitleVisible => !string.IsNullOrEmpty(Line1Title);
        public bool IsLine1BodyVisible => !string.IsNullOrEmpty(Line1Body);

        public bool IsLine2TitleVisible => !string.IsNullOrEmpty(Line2Title);
        public bool IsLine2BodyVisible => !string.IsNullOrEmpty(Line2Body);

        public bool IsLine3TitleVisible => !string.IsNullOrEmpty(Line3Title);
        public bool IsLine3BodyVisible => !string.IsNullOrEmpty(Line3Body);

        public bool IsButton1Visible => !string.IsNullOrEmpty(Button1Text);
        public bool IsButton2Visible => !string.IsNullOrEmpty(Button2Text);
        public bool IsButton3Visible => !string.IsNullOrEmpty(Button3Text);

        public int TitleLabelHeight { get; set; }
        public int TitleLabelWidth { get; set; }

        public int IsDueWidth { get; set; }
        public int IsHeartWidth { get; set; }
        public int IsCancerWidth { get; set; }


        /// <summary>
        /// observationsList may be null; then no observation is used and Line3Body is left as it
        /// was, since it is never copied from the record.
        /// </summary>
        public void PopulateFromMhapItem(MhapItems rec, List<CentaurObservation> observationsList)
        {
            ID = rec.ID;
            Prefix = rec.Prefix;
            Title = rec.Title;
            Body = rec.Body;
            DetailAction = rec.DetailAction;
            Line1Title = rec.Line1Title;
            Line1Body = rec.Line1Body;
            Line2Title = rec.Line2Title;
            Line3Title = rec.Line3Title;

            string centaurValue = string.Empty;

            if (observationsList != null)
            {
                // Find returns the first observation whose MhapItemsId equals the record ID as a
                // string, or null if none does.
                CentaurObservation observation = observationsList.Find(x => (x.MhapItemsId == rec.ID.ToString()));

                if (observation != null)
                {
                    // Example: Value "120", Value2 "80" and unit "mmHg" give "120 / 80 mmHg". With
                    // no Value2 the result is "120 mmHg", and a null Value gives "No results".
                    centaurValue = observation.Value == null ? "No results" : observation.Value2 == null ? $"{observation.Value} {observation.UnitOfMeasure}" : $"{observation.Value} / {observation.Value2} {observation.UnitOfMeasure}";

                    if (observation.NextTestDueDate != null)
                        Line3Body = observation.NextTestDueDate?.ToString("MMM yyyy");
                }
            }

            // The record's own Line2Body wins when it is non-null. Otherwise the observation text
            // is used, which is empty when no observation matched, so IsLine2BodyVisible turns
            // false.
            Line2Body = rec.Line2Body ?? centaurValue;
            Button1Text = rec.Button1Text;
            Button1Action = rec.Button1Action;
            Button2Text = rec.Button2Text;
            Button2Action = rec.Button2Action;
            Button3Text = rec.Button3Text;
            Button3Action = rec.Button3Action;
            CodeSystem = rec.CodeSystem;
            CodeValue = rec.CodeValue;
            UnitOfMeasure = rec.UnitOfMeasure;
            AdviceNormal = rec.AdviceNormal;
            ValidationMessage = rec.ValidationMessage;
            RegExpression = rec.RegExpression;
            ItemType = rec.ItemType;

            // Fixed sizes, set on every populate regardless of the record.
            TitleLabelWidth = 100;
            TitleLabelHeight = 60;

            IsCancerWidth = 20;
            IsHeartWidth = 20;
            IsDueWidth = 30;

        }
    }
}
