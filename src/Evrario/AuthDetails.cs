using System;
using System.Collections;
using System.Collections.Generic;

namespace Evrario
{
    public class AuthDetails
    {
        public string authPlayerId;
    }
}
