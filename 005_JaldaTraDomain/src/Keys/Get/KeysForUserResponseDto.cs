/*
 * Holds a sequence of keys for a user.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Keys.Get
{
    public class KeysForUserResponseDto
    {
        /// <summary>
        /// Starts empty, so reading Keys before any assignment gives no items rather than null.
        /// </summary>
        private IEnumerable<KeyDto> _keys = Array.Empty<KeyDto>();

        public IEnumerable<KeyDto> Keys { get => _keys; set => _keys = value; }
    }
}
