/*
 * Base for all response types: a status string and an optional error list, which subclasses extend
 * with a typed data field.
 */
using System;
using System.Collections.Generic;
namespace CallaTro.Models.Responses
{
    class Response
    {
        public String status { get; set; }
        public List<Error> errors { get; set; }

        /// <summary>
        /// A null list counts the same as an empty one, meaning no errors.
        /// </summary>
        public bool hasErrors()
        {
            return errors != null && errors.Count > 0;
        }
    }
}
