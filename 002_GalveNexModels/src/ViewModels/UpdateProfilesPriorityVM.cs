/*
 * Client id plus a list of profiles; unlike most view models here, it has no serializer
 * attributes.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    public class UpdateProfilesPriorityVM
    {
        public List<Profile> Profiles { get; set; }
        public Guid ClientId { get; set; }
    }
}
