/*
 * Holds a login token with its expiry time, a refresh token, and a flag saying whether the token
 * was updated.
 */
using GalveNex.Models;
using System;

namespace GalveNex.Models.ViewModels
{
    public class TokenResponseVM
    {
        public string LoginToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime LoginTokenExpiration { get; set; }
        public Boolean IsTokenUpdated { get; set; }
    }
}
