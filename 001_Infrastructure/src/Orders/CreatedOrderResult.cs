/*
 * Result of creating an order; the batch id is serialized under the JSON name orderId.
 */
using System.Text.Json.Serialization;

namespace JaldaTra.Infrastructure.Orders;

public class CreatedOrderResult
{
    [JsonPropertyName("orderId")]
    public string BatchId { get; set; }

    public CreatedOrderResult(string batchId)
    {
        BatchId = batchId;
    }
}
