// Stand-in for the mail library's licence: there is no licence here, so applying one always fails.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("No licence can be applied to the stand-in mail library.");
        }
    }
}
