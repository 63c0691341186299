/*
 * Pairs a single provider, or a list of providers, with a client id.
 */
using System;
using System.Collections.Generic;

namespace GalveNex.Models.ViewModels
{
    public class ProviderVM
    {
        public Provider Provider { get; set; }
        public Guid ClientId { get; set; }
    }

    public class ProvidersVM
    {
        public List<Provider> Providers { get; set; }
        public Guid ClientId { get; set; }
    }

}
