using Xunit;

// The parts keep process-wide state (ServicoEnvelope.Produto, singletons, loopback stand-ins),
// so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
