/*
 * Station counterpart of UpdateProfilesPriorityVM: a client id and a station list, with no
 * serializer attributes.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    public class UpdateStationsPriorityVM
    {
        public List<Station> Stations { get; set; }
        public Guid ClientId { get; set; }
    }
}
