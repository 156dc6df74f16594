/*
 * Request body shape for sending events to the Facebook pixel service: a list of events, each with
 * name, time, action source and user data.
 */
using System.Collections.Generic;

namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    public class FacebookPixelUserData
    {
        public string Em { get; set; }
        public string Ph { get; set; }
        public string Fn { get; set; }
        public string Ct { get; set; }
        public string Country { get; set; }
        public string St { get; set; }
    }

    public class Dados
    {
        /// <summary>
        /// Members keep snake_case names, so a serializer that uses member names emits them
        /// unchanged.
        /// </summary>
        public string event_name { get; set; }
        public int event_time { get; set; }
        public string action_source { get; set; }

        public FacebookPixelUserData user_data { get; set; }
    }

    public class FacebookPixelRequest
    {
        public List<Dados> Data { get; set; }
    }
}
