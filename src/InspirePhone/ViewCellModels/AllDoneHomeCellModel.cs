/*
 * Copies the icon text, title and body of an AllDoneHome record onto a simple display model for
 * its card. If the datasource is not an AllDoneHome, the exception is caught and the fields stay
 * as they were.
 */
using System;
using InspirePhone.Interfaces;
using InspirePhone.Models;

namespace InspirePhone.ViewCellModels
{
    public class AllDoneHomeCellModel : ObservableObject, ICellModelFactory
    {
        public string IconText { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public void PopulateCellModel(object datasource)
        {
            try
            {
                var detail = (InspireShared.Models.AllDoneHome)datasource;
                IconText = detail.IconText;
                Title = detail.Title;
                Body = detail.Body;
            }
            catch (Exception e)
            {
            }
        }

        
    }
}
