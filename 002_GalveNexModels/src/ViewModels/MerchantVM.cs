/*
 * Plain merchant view with no serialization attributes. It holds ids, names, chat credentials, the
 * related Station and its Station_Id, and an optional client API key.
 */
using System;

namespace GalveNex.Models.ViewModels
{
    public class MerchantVM
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string StationName { get; set; }
        public string ChatUserName { get; set; }
        public string ChatPassword { get; set; }
        public virtual Station Station { get; set; }
        public int Station_Id { get; set; }
        public Guid? ClientAPIKey { get; set; }
    }
}
