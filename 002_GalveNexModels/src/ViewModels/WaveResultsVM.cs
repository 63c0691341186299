/*
 * Reports the outcome of a wave operation: the wave, errors, alerts, browser messages, result
 * strings and a success flag.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    public class WaveResultsVM
    {
        /// <summary>
        /// Results is not created here, unlike the other three lists, so it stays null until
        /// assigned.
        /// </summary>
        public WaveResultsVM()
        {
            this.Errors = new List<ErrorVM>();
            this.Alerts = new List<AlertVM>();
            this.BrowserMessage = new List<String>();
        }
        public Wave Wave { get; set; }
        public List<ErrorVM> Errors { get; set; }
        public List<AlertVM> Alerts { get; set; }
        public List<String> BrowserMessage { get; set; }
        public List<String> Results { get; set; }
        public Boolean IsSuccess { get; set; }
    }
}
