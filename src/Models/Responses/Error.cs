/*
 * One error entry: a message plus the @for field, escaped because for is a C# keyword.
 */
using System;
namespace CallaTro.Models.Responses
{
    class Error
    {
        public String @for { get; set; }
        public String message { get; set; }
    }
}
