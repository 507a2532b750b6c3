/*
 * Castle DynamicProxy interceptor that marks a view model busy while its Task-returning methods
 * run. Intercept filters calls, and only those returning exactly Task on a proxy that implements
 * IIsBusy go through HandleInterception. HandleInterception calls StartOperation, runs the target,
 * then swaps the returned task for a wrapper that calls OperationCompleted once the task ends.
 */
using Castle.DynamicProxy;
using JaldaTra.Presentation;
using System;
using System.Threading.Tasks;

namespace dalbeNia.wpf.IxneZo.Common
{
    public class IsBusyInterceptor : IInterceptor
    {
        private static void HandleInterception(IIsBusy viewModel, IInvocation invocation)
        {
            viewModel.StartOperation();

            invocation.Proceed();

            if (invocation.ReturnValue != null)
            {
                // The caller receives this wrapper rather than the target's task, so awaiting it
                // still surfaces the original exception, and OperationCompleted runs in finally
                // after success or failure.
                invocation.ReturnValue = InterceptAsync();

                async Task InterceptAsync()
                {
                    try
                    {
                        await ((Task)invocation.ReturnValue);
                    }
                    finally
                    {
                        viewModel.OperationCompleted();
                    }
                }
            }
        }

        public void Intercept(IInvocation invocation)
        {
            IIsBusy viewModel = default!;

            // Task<T> and void methods fail this exact type test and are proceeded without busy
            // tracking.
            switch (invocation.MethodInvocationTarget?.ReturnType == typeof(Task) ? 1 : 0)
            {
                case 1:
                    // A proxy that is not IIsBusy breaks out to the plain Proceed below.
                    viewModel = (invocation.Proxy as IIsBusy)!;
                    if (viewModel == null)
                        break;
                    HandleInterception(viewModel, invocation);
                    return;
            }

            invocation.Proceed();
        }
    }
}
